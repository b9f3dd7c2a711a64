/*
 * Sizes building drain pipes from a count of fixtures. recalc multiplies each count by its
 * fixture's discharge unit and sums the results. It scales the square root of that sum by the
 * frequency factor of the chosen use, then looks the resulting flow up in two Qmax/DN tables to
 * get the branch and stack diameters. Inputs and results all live in the object's named variables:
 * the n* properties and Uso write the keys recalc reads, and the get-only result properties read
 * the keys recalc writes. objStringConverter limits Uso to the listed uses in the property editor.
 */
using System;
using System.ComponentModel;

namespace selbeZa
{
    /// <summary>
    /// Single-instance calculator of building drains by UNI EN 12056-2 (sistema I): the fixtures by
    /// kind and number give the discharge units DU, the frequency factor K of the use gives
    /// Qww = K·√ΣDU, and the standard's tables give the diameters of an unvented branch and of a
    /// stack with primary ventilation for that flow.
    /// </summary>
    public class csiCalcScarSan : csiCalcRisorsa
    {
        /// <summary>
        /// The letter prefixes put the inputs group before the results group when the property grid
        /// sorts categories by name.
        /// </summary>
        private const string catApparecchi = "A) Apparecchi sanitari";
        private const string catCalcolo = "B) Portata e diametri";

        /// <summary>
        /// UNI EN 12056-2 prospetto 3, frequency factor K by use, in the order of _ListofUso.
        /// </summary>
        public static string[] _ListofUso = new string[] { "Intermittente (abitazioni, uffici)", "Frequente (ospedali, scuole, ristoranti, alberghi)", "Molto frequente (bagni e docce pubblici)", "Speciale (laboratori)" };
        /// <summary>
        /// Parallel to _ListofUso: the use at index i gets fattoreK[i], so the second use gives K =
        /// 0.7. Both arrays must keep the same length and order.
        /// </summary>
        private static readonly double[] fattoreK = { 0.5, 0.7, 1.0, 1.2 };

        /// <summary>
        /// UNI EN 12056-2 prospetto 2, unità di scarico DU [l/s] of sistema I, in the order of the n* properties.
        /// </summary>
        private static readonly string[] apparecchi = { "nLavabo", "nBidet", "nDoccia", "nVasca", "nLavello", "nLavastoviglie", "nLavatrice", "nOrinatoio", "nVaso6", "nVaso9" };
        /// <summary>
        /// Parallel to apparecchi: du[i] is the discharge unit of the fixture whose count is stored
        /// under apparecchi[i], so each 6 l toilet at index 8 adds 2.0 l/s.
        /// </summary>
        private static readonly double[] du = { 0.5, 0.5, 0.6, 0.8, 0.8, 0.8, 0.8, 0.8, 2.0, 2.5 };

        /// <summary>
        /// UNI EN 12056-2 prospetto 6 (diramazioni non ventilate, sistema I) and prospetto 11 (colonne
        /// con ventilazione primaria, raccordi a squadra): Qmax [l/s] and DN.
        /// </summary>
        private static readonly double[] qDiramazione = { 0.40, 0.50, 0.80, 1.00, 1.50, 2.00, 2.25, 2.50 };
        /// <summary>
        /// dnDiramazione[i] is the diameter for flows up to qDiramazione[i]. The Qmax values rise
        /// strictly, and diametro's first-match search needs that order to return the smallest
        /// fitting DN.
        /// </summary>
        private static readonly int[] dnDiramazione = { 30, 40, 50, 60, 70, 80, 90, 100 };
        /// <summary>
        /// The stack table is read the same way: flows up to 0.5 l/s give DN 60, and anything above
        /// 16.0 l/s falls outside the table.
        /// </summary>
        private static readonly double[] qColonna = { 0.5, 1.5, 2.0, 2.7, 4.0, 5.8, 9.5, 16.0 };
        private static readonly int[] dnColonna = { 60, 70, 80, 90, 100, 125, 150, 200 };

        public csiCalcScarSan(csiComponent component)
            : base(component, 0)
        {
        }
        public csiCalcScarSan(csiComponent component, int index)
            : base(component, index)
        {
        }

        public override void setDefault()
        {
            base.setDefault();
            // A new calculator starts from the first use, so K = 0.5 until another use is picked.
            Uso = _ListofUso[0];
        }
        public override string objectName()
        {
            return "CalcScarSan";
        }
        public override int csiType()
        {
            return 7322;
        }

        public override bool recalc(string name)
        {
            // No calculation runs during creation, and recalc reports false. Because the literal
            // is the receiver, a null name does not throw; it runs the full calculation.
            if ("@create".Equals(name))
                return false;

            double sumDU = 0, maxDU = 0;
            for (int i = 0; i < apparecchi.Length; i++)
            {
                // Each count is read by the variable name listed in apparecchi, which is the key
                // its property writes, so a property's key and its entry here must match.
                int n = getVarI(apparecchi[i]);
                sumDU += n * du[i];
                if (n > 0) maxDU = Math.Max(maxDU, du[i]);
            }
            // An Uso value that is not in the list gives IndexOf −1, which Math.Max turns into 0.
            // An unknown use therefore falls back to K = 0.5 instead of throwing.
            double k = fattoreK[Math.Max(0, Array.IndexOf(_ListofUso, Uso))];
            // UNI EN 12056-2 §6.2: Qww = K·√ΣDU, but not less than the largest single DU.
            double q = Math.Max(k * Math.Sqrt(sumDU), maxDU);
            setVar("DU", sumDU);
            setVar("K", k);
            setVar("Qww", q);
            // Example, intermittent use with 2 lavabi, 1 doccia and 1 vaso6: ΣDU = 1.0 + 0.6 + 2.0
            // = 3.6. 0.5·√3.6 ≈ 0.95 is below the toilet's 2.0, so Qww = 2.0, and both tables give
            // DN 80 (2.0 ≤ 2.00 and 2.0 ≤ 2.0).
            setVar("DNdiramazione", diametro(qDiramazione, dnDiramazione, q));
            // The two lookups are independent. For example, 20 vaso9 give ΣDU = 50 and Qww ≈ 3.54:
            // that is above the branch table's 2.50, so DNdiramazione = 0, while the stack table
            // gives DN 100.
            setVar("DNcolonna", diametro(qColonna, dnColonna, q));
            return true;
        }

        /// <summary>
        /// The smallest DN of the table whose Qmax holds the flow; 0 beyond the table.
        /// </summary>
        private static int diametro(double[] qmax, int[] dn, double q)
        {
            // The scan starts from the smallest size, and the first Qmax at or above q wins, so a
            // flow exactly on a table value takes that row's DN.
            for (int i = 0; i < qmax.Length; i++)
                if (q <= qmax[i]) return dn[i];
            // 0 marks a flow larger than the table's last Qmax, which is what the DN properties'
            // descriptions tell the user.
            return 0;
        }

        #region PROPERTIES
        [DisplayName("Tipo di utilizzo")]
        [Description("Frequenza d'uso degli apparecchi, fissa il coefficiente K (UNI EN 12056-2)")]
        [Category(catApparecchi)]
        [TypeConverter(typeof(objStringConverter))]
        public string Uso
        {
            get { return getCheckString("Uso", _ListofUso[0]); }
            set { setVar("Uso", value); }
        }
        [DisplayName("Lavabi")]
        [Description("Numero di lavabi (DU 0,5 l/s)")]
        [Category(catApparecchi)]
        public int nLavabo
        {
            get { return getVarI("nLavabo"); }
            set { setVar("nLavabo", value); }
        }
        [DisplayName("Bidet")]
        [Description("Numero di bidet (DU 0,5 l/s)")]
        [Category(catApparecchi)]
        public int nBidet
        {
            get { return getVarI("nBidet"); }
            set { setVar("nBidet", value); }
        }
        [DisplayName("Docce")]
        [Description("Numero di docce senza tappo (DU 0,6 l/s)")]
        [Category(catApparecchi)]
        public int nDoccia
        {
            get { return getVarI("nDoccia"); }
            set { setVar("nDoccia", value); }
        }
        [DisplayName("Vasche da bagno")]
        [Description("Numero di vasche da bagno (DU 0,8 l/s)")]
        [Category(catApparecchi)]
        public int nVasca
        {
            get { return getVarI("nVasca"); }
            set { setVar("nVasca", value); }
        }
        [DisplayName("Lavelli")]
        [Description("Numero di lavelli da cucina (DU 0,8 l/s)")]
        [Category(catApparecchi)]
        public int nLavello
        {
            get { return getVarI("nLavello"); }
            set { setVar("nLavello", value); }
        }
        [DisplayName("Lavastoviglie")]
        [Description("Numero di lavastoviglie domestiche (DU 0,8 l/s)")]
        [Category(catApparecchi)]
        public int nLavastoviglie
        {
            get { return getVarI("nLavastoviglie"); }
            set { setVar("nLavastoviglie", value); }
        }
        [DisplayName("Lavatrici")]
        [Description("Numero di lavatrici fino a 6 kg (DU 0,8 l/s)")]
        [Category(catApparecchi)]
        public int nLavatrice
        {
            get { return getVarI("nLavatrice"); }
            set { setVar("nLavatrice", value); }
        }
        [DisplayName("Orinatoi")]
        [Description("Numero di orinatoi con cassetta (DU 0,8 l/s)")]
        [Category(catApparecchi)]
        public int nOrinatoio
        {
            get { return getVarI("nOrinatoio"); }
            set { setVar("nOrinatoio", value); }
        }
        [DisplayName("Vasi con cassetta da 6 l")]
        [Description("Numero di vasi con cassetta da 6 litri (DU 2,0 l/s)")]
        [Category(catApparecchi)]
        public int nVaso6
        {
            get { return getVarI("nVaso6"); }
            set { setVar("nVaso6", value); }
        }
        [DisplayName("Vasi con cassetta da 9 l")]
        [Description("Numero di vasi con cassetta da 9 litri (DU 2,5 l/s)")]
        [Category(catApparecchi)]
        public int nVaso9
        {
            get { return getVarI("nVaso9"); }
            set { setVar("nVaso9", value); }
        }

        /// <summary>
        /// The result properties have no setter, so the grid shows them read-only; only recalc
        /// writes these keys.
        /// </summary>
        [SdM(uSdM.litri_sec, uSdM.litri_sec)]
        [DisplayName("Somma DU")]
        [Description("Somma delle unità di scarico")]
        [Category(catCalcolo)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double DU
        {
            get { return getVarD("DU"); }
        }
        [DisplayName("K")]
        [Description("Coefficiente di frequenza")]
        [Category(catCalcolo)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double K
        {
            get { return getVarD("K"); }
        }
        [SdM(uSdM.litri_sec, uSdM.litri_sec)]
        [DisplayName("Portata di scarico Qww")]
        [Description("Qww = K·√ΣDU, non minore della DU dell'apparecchio maggiore")]
        [Category(catCalcolo)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double Qww
        {
            get { return getVarD("Qww"); }
        }
        [DisplayName("DN diramazione")]
        [Description("Diametro nominale della diramazione non ventilata (UNI EN 12056-2 prospetto 6)\n0 = portata oltre la tabella")]
        [Category(catCalcolo)]
        public int DNdiramazione
        {
            get { return getVarI("DNdiramazione"); }
        }
        [DisplayName("DN colonna")]
        [Description("Diametro nominale della colonna con ventilazione primaria, raccordi a squadra (UNI EN 12056-2 prospetto 11)\n0 = portata oltre la tabella")]
        [Category(catCalcolo)]
        public int DNcolonna
        {
            get { return getVarI("DNcolonna"); }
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
                // Only Uso gets a list. Because the values are exclusive, the user must pick one
                // of the listed uses instead of typing free text.
                if (context.PropertyDescriptor.Name.Equals("Uso")) return new StandardValuesCollection(_ListofUso);
                else return null;
            }
        }
    }
}
