/*
 * Computes a grate's capacity from its size, open percentage, kerb placement and water depth.
 * recalc derives the free perimeter and the net open area and evaluates both flow laws on them. It
 * keeps the smaller flow as Q and records in Funzionamento which law governed. All six results are
 * variables without setters written by recalc, with flows in litres per second.
 */
using System;
using System.ComponentModel;

namespace selbeZa
{
    /// <summary>
    /// Single-instance calculator of a grate inlet in a sag (FHWA HEC-22): at low depths the grate
    /// works as a weir on its free perimeter, Q = Cw·P·d^1.5 (Cw = 1.66 SI), at high depths as an
    /// orifice on its open area, Q = Co·A·√(2·g·d) (Co = 0.67); the capacity is the smaller of the two.
    /// </summary>
    public class csiCalcCaditoiaGriglia : csiCalcRisorsa
    {
        private const string catGriglia = "A) Griglia";
        private const string catCalcolo = "B) Portata";

        public csiCalcCaditoiaGriglia(csiComponent component)
            : base(component, 0)
        {
        }
        public csiCalcCaditoiaGriglia(csiComponent component, int index)
            : base(component, index)
        {
        }

        public override void setDefault()
        {
            base.setDefault();
            L = 0.5;
            B = 0.5;
            // Foratura is a percentage in [0;100], and recalc divides it by 100, so 50 halves the
            // gross area.
            Foratura = 50;
            d = 0.05;
            Cw = 1.66;
            Co = 0.67;
        }
        public override string objectName()
        {
            return "CalcCaditoiaGriglia";
        }
        public override int csiType()
        {
            return 7324;
        }
        public override int getIcon(int mode)
        {
            return 1226;
        }

        public override bool recalc(string name)
        {
            if ("@create".Equals(name))
                return false;

            // Against the kerb the side along it takes no flow.
            double p = Cordolo ? L + 2 * B : 2 * (L + B);
            // Example with the defaults away from the kerb: P = 2·(0.5 + 0.5) = 2.0 m and A =
            // 0.5·0.5·50/100 = 0.125 m². Against the kerb, P = 0.5 + 2·0.5 = 1.5 m instead.
            double a = L * B * Foratura / 100;
            // A negative depth is clamped to 0 so that both powers stay real; both flows then come
            // out as 0.
            double h = Math.Max(d, 0);
            double qs = Cw * p * Math.Pow(h, 1.5) * 1000;
            // At d = 0.05 m the weir gives 1.66·2.0·0.01118·1000 ≈ 37.1 l/s and the orifice gives
            // 0.67·0.125·√0.981·1000 ≈ 83.0 l/s.
            double ql = Co * a * Math.Sqrt(2 * 9.81 * h) * 1000;
            setVar("Perimetro", p);
            setVar("AreaNetta", a);
            setVar("Qstramazzo", qs);
            setVar("Qluce", ql);
            // The ratio of weir to orifice flow is Cw·P·d/(Co·A·√(2g)), which grows linearly with
            // d. The weir therefore governs below the crossover depth and the orifice above it.
            // With the defaults the crossover is 0.371/3.32 ≈ 0.11 m, so Q = 37.1 l/s.
            setVar("Q", Math.Min(qs, ql));
            // A tie, with qs equal to ql, is reported as weir flow.
            setVar("Funzionamento", qs <= ql ? "Stramazzo" : "Luce");
            return true;
        }

        #region PROPERTIES
        [SdM(uSdM.m, uSdM.m)]
        [DisplayName("Lunghezza")]
        [Description("Lunghezza della griglia (lungo la cunetta)")]
        [Category(catGriglia)]
        public double L
        {
            get { return getVarD("L"); }
            set { setVar("L", value); }
        }
        [SdM(uSdM.m, uSdM.m)]
        [DisplayName("Larghezza")]
        [Description("Larghezza della griglia")]
        [Category(catGriglia)]
        public double B
        {
            get { return getVarD("B"); }
            set { setVar("B", value); }
        }
        [DisplayName("Foratura")]
        [Description("Area netta delle aperture in % dell'area della griglia")]
        [Category(catGriglia)]
        [Range("[0;100]")]
        public double Foratura
        {
            get { return getVarD("Foratura"); }
            set { setVar("Foratura", value); }
        }
        [DisplayName("Addossata al cordolo")]
        [Description("Griglia addossata al cordolo: il lato lungo il cordolo non riceve acqua")]
        [Category(catGriglia)]
        [TypeConverter(typeof(edsBooleanConverter))]
        public bool Cordolo
        {
            get { return getVarB("Cordolo"); }
            // setDefault does not set Cordolo, so a new grate starts from whatever getVarB returns
            // for this variable.
            set { setVar("Cordolo", value); }
        }
        [SdM(uSdM.m, uSdM.m)]
        [DisplayName("Tirante")]
        [Description("Tirante idrico sulla griglia")]
        [Category(catGriglia)]
        public double d
        {
            get { return getVarD("d"); }
            set { setVar("d", value); }
        }
        [DisplayName("Coefficiente di stramazzo")]
        [Description("Coefficiente Cw di Q = Cw·P·d^1,5 [m^0,5/s] (1,66 HEC-22)")]
        [Category(catGriglia)]
        public double Cw
        {
            get { return getVarD("Cw"); }
            set { setVar("Cw", value); }
        }
        [DisplayName("Coefficiente di efflusso")]
        [Description("Coefficiente Co di Q = Co·A·√(2gd) (0,67 HEC-22)")]
        [Category(catGriglia)]
        public double Co
        {
            get { return getVarD("Co"); }
            set { setVar("Co", value); }
        }

        [SdM(uSdM.m, uSdM.m)]
        [DisplayName("Perimetro")]
        [Description("Perimetro libero della griglia")]
        [Category(catCalcolo)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double Perimetro
        {
            get { return getVarD("Perimetro"); }
        }
        [SdM(uSdM.mq, uSdM.mq)]
        [DisplayName("Area netta")]
        [Description("Area netta delle aperture")]
        [Category(catCalcolo)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double AreaNetta
        {
            get { return getVarD("AreaNetta"); }
        }
        [SdM(uSdM.litri_sec, uSdM.litri_sec)]
        [DisplayName("Portata a stramazzo")]
        [Description("Portata come stramazzo sul perimetro libero")]
        [Category(catCalcolo)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double Qstramazzo
        {
            get { return getVarD("Qstramazzo"); }
        }
        [SdM(uSdM.litri_sec, uSdM.litri_sec)]
        [DisplayName("Portata a luce")]
        [Description("Portata come luce a battente sull'area netta")]
        [Category(catCalcolo)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double Qluce
        {
            get { return getVarD("Qluce"); }
        }
        [SdM(uSdM.litri_sec, uSdM.litri_sec)]
        [DisplayName("Portata intercettata")]
        [Description("Minore tra la portata a stramazzo e quella a luce")]
        [Category(catCalcolo)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double Q
        {
            get { return getVarD("Q"); }
        }
        [Description("Funzionamento che governa la portata: stramazzo (tiranti bassi) o luce (tiranti alti)")]
        [Category(catCalcolo)]
        public string Funzionamento
        {
            // After a recalc this holds "Stramazzo" or "Luce".
            get { return getVarS("Funzionamento"); }
        }
        #endregion
    }
}
