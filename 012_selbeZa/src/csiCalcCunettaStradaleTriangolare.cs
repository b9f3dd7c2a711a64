/*
 * Works on one gutter in either direction. The Dato choice decides whether the spread T or the
 * flow Q is the input, and recalc fills in the other one. It then derives the kerb depth y and the
 * mean velocity V. T and Q both have setters, so the computed one overwrites any value typed
 * there. Slopes are entered in percent and flows in l/s, while the formula works in m and m³/s.
 */
using System;
using System.ComponentModel;

namespace selbeZa
{
    /// <summary>
    /// Single-instance calculator of a triangular road gutter by the Izzard formula (SI units):
    /// Q = 0.375·(1/n)·(1/Sx)·S^0.5·y^(8/3), with y = T·Sx the depth at the kerb and T the spread.
    /// From the spread it gives the flow, from the flow the spread; and the mean velocity Q/A with
    /// A = T·y/2.
    /// </summary>
    public class csiCalcCunettaStradaleTriangolare : csiCalcRisorsa
    {
        private const string catCunetta = "A) Cunetta";
        private const string catCalcolo = "B) Risultati";

        /// <summary>
        /// The second entry, "Portata", is the exact string recalc tests. Any other value of Dato
        /// takes the spread-to-flow branch.
        /// </summary>
        public static string[] _ListofDato = new string[] { "Larghezza di allagamento", "Portata" };

        public csiCalcCunettaStradaleTriangolare(csiComponent component)
            : base(component, 0)
        {
        }
        public csiCalcCunettaStradaleTriangolare(csiComponent component, int index)
            : base(component, index)
        {
        }

        public override void setDefault()
        {
            base.setDefault();
            Sx = 2.5;
            S = 1;
            n = 0.016;
            Dato = _ListofDato[0];
            T = 1;
        }
        public override string objectName()
        {
            return "CalcCunettaStradaleTriangolare";
        }
        public override int csiType()
        {
            return 7325;
        }
        public override int getIcon(int mode)
        {
            return 1224;
        }

        public override bool recalc(string name)
        {
            if ("@create".Equals(name))
                return false;

            double sx = Sx / 100;
            // k gathers every factor except the depth, so Q = k·y^(8/3). With the defaults (Sx =
            // 2.5 %, S = 1 %, n = 0.016): k = 0.375/0.016/0.025·0.1 = 93.75.
            double k = 0.375 / n / sx * Math.Sqrt(S / 100);
            double y;
            if (Dato.Equals("Portata"))
            {
                // Izzard solved for the depth: y = (Q/k)^(3/8), Q in m³/s.
                y = Math.Pow(Q / 1000 / k, 3.0 / 8.0);
                // This inverts the same k, so giving back 5.0 l/s returns T ≈ 1 m.
                setVar("T", y / sx);
            }
            else
            {
                // With the default T = 1 m: y = 0.025 m and y^(8/3) ≈ 5.34e-5, so Q ≈
                // 93.75·5.34e-5 ≈ 0.0050 m³/s = 5.0 l/s.
                y = T * sx;
                setVar("Q", k * Math.Pow(y, 8.0 / 3.0) * 1000);
            }
            // This is the triangle's area y²/(2·Sx), equal to T·y/2 since T = y/Sx; it is 0.0125
            // m² with the defaults.
            double a = y * y / (2 * sx);
            setVar("y", y);
            // Q is read through the property, which by now holds either the given flow or the one
            // just stored, so this line must follow the branch. For example, 5.0 l/s over 0.0125
            // m² gives V ≈ 0.40 m/s. A zero depth gives V = 0 instead of dividing by zero.
            setVar("V", a > 0 ? Q / 1000 / a : 0);
            return true;
        }

        #region PROPERTIES
        [DisplayName("Pendenza trasversale")]
        [Description("Pendenza trasversale della carreggiata Sx in %")]
        [Category(catCunetta)]
        public double Sx
        {
            get { return getVarD("Sx"); }
            set { setVar("Sx", value); }
        }
        [DisplayName("Pendenza longitudinale")]
        [Description("Pendenza longitudinale della strada S in %")]
        [Category(catCunetta)]
        public double S
        {
            get { return getVarD("S"); }
            set { setVar("S", value); }
        }
        [DisplayName("Scabrezza di Manning")]
        [Description("Coefficiente di scabrezza di Manning n [s/m^1/3]\n0,016 per conglomerato bituminoso")]
        [Category(catCunetta)]
        public double n
        {
            get { return getVarD("n"); }
            set { setVar("n", value); }
        }
        [DisplayName("Dato")]
        [Description("Grandezza assegnata: larghezza di allagamento (si calcola la portata) o portata (si calcola la larghezza)")]
        [Category(catCunetta)]
        [TypeConverter(typeof(objStringConverter))]
        public string Dato
        {
            // An unset Dato reads as the first entry, spread given.
            get { return getCheckString("Dato", _ListofDato[0]); }
            set { setVar("Dato", value); }
        }
        [SdM(uSdM.m, uSdM.m)]
        [DisplayName("Larghezza di allagamento")]
        [Description("Larghezza T della lama d'acqua dal cordolo\nDato se si assegna la larghezza, risultato se si assegna la portata")]
        [Category(catCunetta)]
        public double T
        {
            get { return getVarD("T"); }
            set { setVar("T", value); }
        }
        [SdM(uSdM.litri_sec, uSdM.litri_sec)]
        [DisplayName("Portata")]
        [Description("Portata nella cunetta\nDato se si assegna la portata, risultato se si assegna la larghezza")]
        [Category(catCunetta)]
        public double Q
        {
            get { return getVarD("Q"); }
            set { setVar("Q", value); }
        }

        [SdM(uSdM.m, uSdM.m)]
        [DisplayName("Tirante")]
        [Description("Tirante idrico al cordolo y = T·Sx")]
        [Category(catCalcolo)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double y
        {
            get { return getVarD("y"); }
        }
        [SdM(uSdM.m_sec, uSdM.m_sec)]
        [DisplayName("Velocità")]
        [Description("Velocità media nella cunetta")]
        [Category(catCalcolo)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double V
        {
            get { return getVarD("V"); }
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
                if (context.PropertyDescriptor.Name.Equals("Dato")) return new StandardValuesCollection(_ListofDato);
                else return null;
            }
        }
    }
}
