// The Risorse tab's uniform open-channel flow checks (circular, rectangular, trapezoidal section) through the sezIdr sections.
using System;
using System.ComponentModel;

namespace selbeZa
{
    /// <summary>
    /// Uniform flow in an open channel: given the section, the slope and the roughness of the formula, the depth from the flow
    /// or the flow from the depth, then area, wetted perimeter, hydraulic radius, velocity, filling ratio and Froude number
    /// Fr = V/√(g·A/b), b the width at the free surface.
    /// </summary>
    public abstract class csiVerIdrUniformePeloLibero : csiCalcRisorsa
    {
        protected const string catSezione = "A) Sezione";
        protected const string catIdraulica = "B) Dati idraulici";
        protected const string catRisultati = "C) Risultati";

        /// <summary>
        /// The field refers to FgnNet._ListofFormula, and its order has to match the formule array
        /// in recalc.
        /// </summary>
        public static string[] _ListofFormula = FgnNet._ListofFormula;
        /// <summary>
        /// "Tirante" means the depth is given and the flow is computed; any other value of Dato
        /// solves the depth from the flow.
        /// </summary>
        public static string[] _ListofDato = new string[] { "Portata", "Tirante" };

        /// <summary>
        /// The constructor is protected, so only the section subclasses, which supply the section
        /// and the surface width, can be built.
        /// </summary>
        protected csiVerIdrUniformePeloLibero(csiComponent component, int index)
            : base(component, index)
        {
        }

        /// <summary>The section with the chosen formula and roughness (metres).</summary>
        protected abstract sezIdr getSezione(sezIdr.TipoFormulaPL formula, double coeff);

        /// <summary>Width of the free surface at the depth h.</summary>
        protected abstract double getLarghezza(double h);

        /// <summary>
        /// Formula index 0 maps to Gauckler-Strickler in recalc, so the default roughness 70 is
        /// read as Ks. The default slope is 0.005 and the default flow 0.1 m³/s, with the depth
        /// solved from that flow.
        /// </summary>
        public override void setDefault()
        {
            base.setDefault();
            Formula = _ListofFormula[0];
            Scabrezza = 70;
            Pendenza = 0.005;
            Dato = _ListofDato[0];
            Q = 0.1;
        }


        public override bool recalc(string name)
        {
            if (name.Equals("@create"))
                return false;

            // List order of FgnNet._ListofFormula, as csiCanale reads it.
            sezIdr.TipoFormulaPL[] formule = { sezIdr.TipoFormulaPL.GS, sezIdr.TipoFormulaPL.MS, sezIdr.TipoFormulaPL.CB, sezIdr.TipoFormulaPL.CK };
            // Array.IndexOf gives -1 for a name not in the list, and Math.Max turns that into 0,
            // which selects Gauckler-Strickler. The section object is built again on every recalc
            // from the current properties.
            sezIdr s = getSezione(formule[Math.Max(0, Array.IndexOf(_ListofFormula, Formula))], Scabrezza);
            double i = Pendenza, q, y;
            // The given depth is cut to the section's full height, so a depth above the banks or
            // crown yields the flow at the brim.
            if (Dato.Equals("Tirante"))
            {
                y = Math.Min(Tirante, s.getHTot());
                q = s.getQu(y, i);
            }
            else
            {
                q = Q;
                // In flow mode getHu solves the uniform-flow depth for the given flow and slope.
                y = s.getHu(q, i);
            }
            // The area and the surface width are both taken at the final depth, clipped or solved.
            double A = s.getA(y), b = getLarghezza(y);
            // A zero area, for an empty section, gives zero velocity instead of a division by
            // zero.
            double v = A > 0 ? q / A : 0;
            // Q and Tirante are both written back, so after a depth run Q shows the computed flow
            // and Tirante the clipped depth; after a flow run Tirante shows the solved depth.
            setVar("Q", q);
            setVar("Tirante", y);
            setVar("A", A);
            setVar("P", s.getP(y));
            setVar("R", s.getR(y));
            setVar("V", v);
            // Because of the clip, the filling ratio is at most 1 in depth mode.
            setVar("Riempimento", y / s.getHTot());
            // A/b is the hydraulic depth. For example, in a rectangle with B = 1, y = 0.2 and V =
            // 0.5: A/b = 0.2, so Fr = 0.5/√1.962 ≈ 0.36, which is subcritical. A zero width or
            // area gives 0.
            setVar("Froude", b > 0 && A > 0 ? v / Math.Sqrt(9.81 * A / b) : 0);
            return true;
        }

        #region PROPERTIES
        [DisplayName("Formula di resistenza")]
        [Description("Formula di resistenza del moto uniforme")]
        [Category(catIdraulica)]
        [TypeConverter(typeof(objStringConverter))]
        public string Formula
        {
            // An unknown stored formula name reads back as the first entry in the list.
            get { return getCheckString("Formula", _ListofFormula[0]); }
            set { setVar("Formula", value); }
        }

        [Description("Coefficiente di scabrezza della formula adottata\nGauckler-Strickler Ks [m^1/3/s], Manning n [s/m^1/3], Bazin γ [m^1/2], Kutter m [m^1/2]")]
        [Category(catIdraulica)]
        public double Scabrezza
        {
            get { return getVarD("Scabrezza"); }
            set { setVar("Scabrezza", value); }
        }

        [Description("Pendenza del fondo [m/m]")]
        [Category(catIdraulica)]
        public double Pendenza
        {
            get { return getVarD("Pendenza"); }
            set { setVar("Pendenza", value); }
        }

        [DisplayName("Dato noto")]
        [Description("Portata: calcola il tirante dalla portata\nTirante: calcola la portata dal tirante")]
        [Category(catIdraulica)]
        [TypeConverter(typeof(objStringConverter))]
        public string Dato
        {
            // A stored value that is not in the list reads back as "Portata".
            get { return getCheckString("Dato", _ListofDato[0]); }
            set { setVar("Dato", value); }
        }

        [SdM(uSdM.mc_sec, uSdM.mc_sec)]
        [DisplayName("Portata")]
        [Description("Portata di moto uniforme")]
        [Category(catIdraulica)]
        public double Q
        {
            get { return getVarD("Q"); }
            set { setVar("Q", value); }
        }

        [SdM(uSdM.m, uSdM.m)]
        [Description("Tirante di moto uniforme")]
        [Category(catIdraulica)]
        public double Tirante
        {
            get { return getVarD("Tirante"); }
            set { setVar("Tirante", value); }
        }

        [SdM(uSdM.mq, uSdM.mq)]
        [DisplayName("Area bagnata")]
        [Description("Area bagnata")]
        [Category(catRisultati)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double A
        {
            // The results are read-only and are written only by recalc.
            get { return getVarD("A"); }
        }

        [SdM(uSdM.m, uSdM.m)]
        [DisplayName("Perimetro bagnato")]
        [Description("Contorno bagnato")]
        [Category(catRisultati)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double P
        {
            get { return getVarD("P"); }
        }

        [SdM(uSdM.m, uSdM.m)]
        [DisplayName("Raggio idraulico")]
        [Description("Raggio idraulico A/P")]
        [Category(catRisultati)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double R
        {
            get { return getVarD("R"); }
        }

        [SdM(uSdM.m_sec, uSdM.m_sec)]
        [DisplayName("Velocità")]
        [Description("Velocità media")]
        [Category(catRisultati)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double V
        {
            get { return getVarD("V"); }
        }

        [DisplayName("Grado di riempimento")]
        [Description("Rapporto tra tirante e altezza della sezione")]
        [Category(catRisultati)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double Riempimento
        {
            get { return getVarD("Riempimento"); }
        }

        [DisplayName("Numero di Froude")]
        [Description("Numero di Froude V/√(g·A/b), b larghezza del pelo libero\n<1 corrente lenta, >1 corrente veloce")]
        [Category(catRisultati)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double Froude
        {
            get { return getVarD("Froude"); }
        }
        #endregion

        /// <summary>
        /// Drop-down lists for Formula and Dato are exclusive, so free text cannot be typed in; any
        /// other property gets no list.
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
                else if (context.PropertyDescriptor.Name.Equals("Dato")) return new StandardValuesCollection(_ListofDato);
                else return null;
            }
        }
    }

    /// <summary>Uniform flow in a circular pipe of diameter D, partly full.</summary>
    public class csiVerIdrUniformePeloLiberoCirc : csiVerIdrUniformePeloLibero
    {
        public csiVerIdrUniformePeloLiberoCirc(csiComponent component) : base(component, 0) { }

        public csiVerIdrUniformePeloLiberoCirc(csiComponent component, int index) : base(component, index) { }

        /// <summary>
        /// The default diameter is 0.5 m.
        /// </summary>
        public override void setDefault()
        {
            base.setDefault();
            D = 0.5;
        }

        public override string objectName() { return "VerIdrUniformePeloLiberoCirc"; }
        public override int csiType() { return 7301; }
        public override int getIcon(int mode) { return 76; }

        protected override sezIdr getSezione(sezIdr.TipoFormulaPL formula, double coeff) { return new sezCirc("Circolare", D, formula, coeff); }

        /// <summary>
        /// This is the chord at depth h in a circle of diameter D. With D = 0.5: h = 0.25 gives
        /// 0.5, and h = 0.1 gives 2√0.04 = 0.4. Math.Max keeps the square root's argument from
        /// going negative when h lies outside 0 to D.
        /// </summary>
        protected override double getLarghezza(double h) { return 2 * Math.Sqrt(Math.Max(0, h * (D - h))); }

        [SdM(uSdM.m, uSdM.m)]
        [DisplayName("Diametro")]
        [Description("Diametro interno")]
        [Category(catSezione)]
        public double D
        {
            get { return getVarD("D"); }
            set { setVar("D", value); }
        }
    }

    /// <summary>Uniform flow in an open rectangular channel B×H.</summary>
    public class csiVerIdrUniformePeloLiberoRett : csiVerIdrUniformePeloLibero
    {
        public csiVerIdrUniformePeloLiberoRett(csiComponent component) : base(component, 0) { }

        public csiVerIdrUniformePeloLiberoRett(csiComponent component, int index) : base(component, index) { }

        public override void setDefault()
        {
            base.setDefault();
            B = 1;
            H = 1;
        }

        public override string objectName() { return "VerIdrUniformePeloLiberoRett"; }
        public override int csiType() { return 7302; }
        public override int getIcon(int mode) { return 165; }

        /// <summary>
        /// The section is built from the base B and the bank height H, which getHTot then uses for
        /// the clip and the filling ratio.
        /// </summary>
        protected override sezIdr getSezione(sezIdr.TipoFormulaPL formula, double coeff) { return new sezRett("Rettangolare", B, H, 0, formula, coeff); }

        /// <summary>
        /// The walls are vertical, so the width does not change with depth and the hydraulic depth
        /// A/b equals the depth itself.
        /// </summary>
        protected override double getLarghezza(double h) { return B; }

        [SdM(uSdM.m, uSdM.m)]
        [DisplayName("Base")]
        [Description("Larghezza del fondo")]
        [Category(catSezione)]
        public double B
        {
            get { return getVarD("B"); }
            set { setVar("B", value); }
        }

        [SdM(uSdM.m, uSdM.m)]
        [DisplayName("Altezza")]
        [Description("Altezza delle sponde")]
        [Category(catSezione)]
        public double H
        {
            get { return getVarD("H"); }
            set { setVar("H", value); }
        }
    }

    /// <summary>Uniform flow in an open trapezoidal channel: bottom B, height H, side slope m (horizontal per unit height).</summary>
    public class csiVerIdrUniformePeloLiberoTrap : csiVerIdrUniformePeloLibero
    {
        public csiVerIdrUniformePeloLiberoTrap(csiComponent component) : base(component, 0) { }

        public csiVerIdrUniformePeloLiberoTrap(csiComponent component, int index) : base(component, index) { }

        /// <summary>
        /// The defaults are a 1 m bottom, 1 m banks and 1:1 side slopes.
        /// </summary>
        public override void setDefault()
        {
            base.setDefault();
            B = 1;
            H = 1;
            PendSponde = 1;
        }

        public override string objectName() { return "VerIdrUniformePeloLiberoTrap"; }
        public override int csiType() { return 7303; }
        public override int getIcon(int mode) { return 82; }

        protected override sezIdr getSezione(sezIdr.TipoFormulaPL formula, double coeff) { return new sezTrap("Trapezia", B, H, PendSponde, formula, coeff); }

        /// <summary>
        /// Each bank adds PendSponde·h to the width. With B = 1, m = 1 and h = 0.5, the surface
        /// width is 2 m.
        /// </summary>
        protected override double getLarghezza(double h) { return B + 2 * PendSponde * h; }

        [SdM(uSdM.m, uSdM.m)]
        [DisplayName("Base")]
        [Description("Larghezza del fondo")]
        [Category(catSezione)]
        public double B
        {
            get { return getVarD("B"); }
            set { setVar("B", value); }
        }

        [SdM(uSdM.m, uSdM.m)]
        [DisplayName("Altezza")]
        [Description("Altezza delle sponde")]
        [Category(catSezione)]
        public double H
        {
            get { return getVarD("H"); }
            set { setVar("H", value); }
        }

        /// <summary>
        /// A value of 0 makes the sides vertical, so the section behaves like the rectangular one.
        /// </summary>
        [DisplayName("Pendenza sponde")]
        [Description("Pendenza delle sponde: base orizzontale per unità di altezza")]
        [Category(catSezione)]
        public double PendSponde
        {
            get { return getVarD("PendSponde"); }
            set { setVar("PendSponde", value); }
        }
    }
}
