/*
 * Sizes a sewage pumping station in one pass of recalc. From the pump flow and the allowed starts
 * per hour it derives the useful wet-well volume and the shortest cycle. It then works out the
 * cycle and hourly starts at the actual inflow, the pressure-main velocity and losses, the total
 * head and the absorbed power. Inputs and results are named variables of the object, and the
 * properties use the same keys as recalc. The friction slope comes from
 * csiVerIdrPermanentePressioneCirc.cadente with the formula chosen in Formula.
 */
using System;
using System.ComponentModel;

namespace selbeZa
{
    /// <summary>
    /// Single-instance calculator of a sewage lifting station: the useful wet-well volume for the pump flow and the allowed
    /// starts per hour, the cycle at the given inflow, the pumping head (geodetic lift plus the losses of the pressure main
    /// by one of the water networks' formulas, AcqNet._ListofFormula) and the pump power.
    /// </summary>
    public class csiCalcSollevamentoFogna : csiCalcRisorsa
    {
        private const string catPortate = "A) Portate";
        private const string catPremente = "B) Condotta premente";
        private const string catRisultati = "C) Risultati";

        /// <summary>
        /// Holds the same array object as AcqNet._ListofFormula, so the choices and their order
        /// follow that class; cadente receives the chosen string itself.
        /// </summary>
        public static string[] _ListofFormula = AcqNet._ListofFormula;

        /// <summary>Kinematic viscosity of water at 20 °C [m²/s].</summary>
        const double g = 9.81;

        public csiCalcSollevamentoFogna(csiComponent component)
            : base(component, 0)
        {
        }
        public csiCalcSollevamentoFogna(csiComponent component, int index)
            : base(component, index)
        {
        }

        public override void setDefault()
        {
            base.setDefault();
            // The defaults form a consistent case: Qp = 20 l/s and z = 10 give 1.8 m³ and a 6 min
            // minimum cycle. Qin = 10 l/s is half of Qp, the inflow at which that shortest cycle
            // occurs.
            Qin = 10;
            Qp = 20;
            z = 10;
            Hg = 10;
            Lunghezza = 500;
            Diametro = 150;
            Scabrezza = 0.1;
            Xi = 5;
            Rendimento = 0.7;
        }
        public override string objectName()
        {
            return "CalcSollevamentoFogna";
        }
        public override int csiType()
        {
            return 7313;
        }

        public override bool recalc(string name)
        {
            // name must not be null here, since Equals is called on it. During creation nothing is
            // calculated and recalc reports false.
            if (name.Equals("@create"))
                return false;

            // Useful volume for the shortest cycle, which falls at the inflow Qp/2: V = T·Qp/4 with T = 3600/z s,
            // i.e. V [m³] = 0.9·Qp [l/s]/z
            double Vu = z > 0 ? 0.9 * Qp / z : 0;
            // Example: Qp = 20 l/s and z = 10 give T = 360 s and V = 360·20/4 = 1800 l = 1.8 m³.
            // With z ≤ 0, the volume and minimum cycle are set to 0 instead of dividing by zero.
            setVar("Vutile", Vu);
            setVar("Tmin", z > 0 ? 60 / z : 0);
            // Cycle at the inflow Qin: filling V/Qin plus emptying V/(Qp − Qin)
            double Tc = 0;
            // Vu is in m³ and the flows are in l/s, so ×1000 gives seconds and /60 gives minutes.
            // Example: Vu = 1.8, Qin = 10, Qp = 20 give 0.18 + 0.18 = 0.36, and ×1000/60 = 6 min,
            // equal to Tmin because Qin = Qp/2. With no inflow, or with Qin ≥ Qp, Tc stays 0.
            if (Qin > 0 && Qp > Qin) Tc = (Vu / Qin + Vu / (Qp - Qin)) * 1000 / 60;
            setVar("Tciclo", Tc);
            // A Tc of 0 is reported as 0 starts; otherwise starts = 60/Tc. Any inflow other than
            // Qp/2 lengthens the cycle, so starts never exceed z.
            setVar("Avviamenti", Tc > 0 ? 60 / Tc : 0);

            // Diametro is in mm and Qp is in l/s. Both are converted to SI units here, so V is in
            // m/s and Q in m³/s for the power formula.
            double D = Diametro / 1000, Q = Qp / 1000;
            // Mean velocity in the full circular pipe, V = Q/(πD²/4). The defaults give
            // 0.02/0.01767 ≈ 1.13 m/s, and a zero diameter yields 0.
            double V = D > 0 ? 4 * Q / (Math.PI * D * D) : 0;
            // J [m/m] depends on the selected formula. Scabrezza is passed as stored, so its unit
            // must match that formula as its description states.
            double J = csiVerIdrPermanentePressioneCirc.cadente(Formula, V, D, Scabrezza);
            // The local loss uses the velocity head: ξ = 5 at 1.13 m/s gives 5·1.28/19.62 ≈ 0.33
            // m. The distributed loss is J over the whole length.
            double Yd = J * Lunghezza, Yc = Xi * V * V / (2 * g);
            double H = Hg + Yd + Yc;
            setVar("V", V);
            setVar("J", J);
            setVar("PerditeDistribuite", Yd);
            setVar("PerditeConcentrate", Yc);
            // The power below uses the same local Q and H. For example, Q = 0.02 m³/s, H = 12 m
            // and η = 0.7 give 9.81·0.02·12/0.7 ≈ 3.36 kW, since kN/m³·m³/s·m = kW. A zero
            // efficiency stores 0.
            setVar("Prevalenza", H);
            // Power absorbed by the pump: P = γ·Q·H/η, γ = 9.81 kN/m³
            setVar("Potenza", Rendimento > 0 ? 9.81 * Q * H / Rendimento : 0);
            return true;
        }

        #region PROPERTIES
        /// <summary>
        /// Stored in l/s, the unit that recalc's 0.9·Qp/z and Q = Qp/1000 assume.
        /// </summary>
        [SdM(uSdM.litri_sec, uSdM.litri_sec)]
        [DisplayName("Portata in arrivo")]
        [Description("Portata in arrivo alla vasca")]
        [Category(catPortate)]
        public double Qin
        {
            get { return getVarD("Qin"); }
            set { setVar("Qin", value); }
        }
        [SdM(uSdM.litri_sec, uSdM.litri_sec)]
        [DisplayName("Portata pompa")]
        [Description("Portata sollevata dalla pompa")]
        [Category(catPortate)]
        public double Qp
        {
            get { return getVarD("Qp"); }
            set { setVar("Qp", value); }
        }
        /// <summary>
        /// A zero or negative value is not rejected; recalc then reports 0 for the volume and the
        /// minimum cycle.
        /// </summary>
        [DisplayName("Avviamenti orari")]
        [Description("Numero massimo di avviamenti della pompa in un'ora")]
        [Category(catPortate)]
        public double z
        {
            get { return getVarD("z"); }
            set { setVar("z", value); }
        }
        [SdM(uSdM.m, uSdM.ft)]
        [DisplayName("Dislivello geodetico")]
        [Description("Dislivello tra il livello di arresto in vasca e lo scarico della premente")]
        [Category(catPremente)]
        public double Hg
        {
            get { return getVarD("Hg"); }
            set { setVar("Hg", value); }
        }
        [SdM(uSdM.m, uSdM.ft)]
        [Description("Lunghezza della condotta premente")]
        [Category(catPremente)]
        public double Lunghezza
        {
            get { return getVarD("Lunghezza"); }
            set { setVar("Lunghezza", value); }
        }
        [SdM(uSdM.mm, uSdM.inch)]
        [Description("Diametro interno della condotta premente")]
        [Category(catPremente)]
        public double Diametro
        {
            get { return getVarD("Diametro"); }
            set { setVar("Diametro", value); }
        }
        [Description("Formula per le perdite di carico distribuite")]
        [Category(catPremente)]
        [TypeConverter(typeof(objStringConverter))]
        public string Formula
        {
            get { return getCheckString("Formula", _ListofFormula[0]); }
            set { setVar("Formula", value); }
        }
        [Description("Scabrezza: ε [mm] per Darcy-Weisbach-Colebrook, k [m^(1/3)/s] per Gauckler-Strickler")]
        [Category(catPremente)]
        public double Scabrezza
        {
            get { return getVarD("Scabrezza"); }
            set { setVar("Scabrezza", value); }
        }
        [DisplayName("Coeff. perdite concentrate")]
        [Description("Somma dei coefficienti delle perdite di carico concentrate (ξ·V²/2g)")]
        [Category(catPremente)]
        public double Xi
        {
            get { return getVarD("Xi"); }
            set { setVar("Xi", value); }
        }
        [Description("Rendimento della pompa")]
        [Category(catPremente)]
        public double Rendimento
        {
            get { return getVarD("Rendimento"); }
            set { setVar("Rendimento", value); }
        }
        /// <summary>
        /// The results have no setters, and only recalc writes these keys. Vutile is in m³; Tmin
        /// and Tciclo are in minutes.
        /// </summary>
        [SdM(uSdM.mc, uSdM.mc)]
        [DisplayName("Volume utile")]
        [Description("Volume utile della vasca tra i livelli di avvio e arresto")]
        [Category(catRisultati)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double Vutile
        {
            get { return getVarD("Vutile"); }
        }
        [SdM(uSdM.min, uSdM.min)]
        [DisplayName("Ciclo minimo")]
        [Description("Durata minima di un ciclo di avvio e arresto")]
        [Category(catRisultati)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double Tmin
        {
            get { return getVarD("Tmin"); }
        }
        [SdM(uSdM.min, uSdM.min)]
        [DisplayName("Ciclo con portata in arrivo")]
        [Description("Durata del ciclo con la portata in arrivo")]
        [Category(catRisultati)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double Tciclo
        {
            get { return getVarD("Tciclo"); }
        }
        [DisplayName("Avviamenti con portata in arrivo")]
        [Description("Avviamenti orari con la portata in arrivo")]
        [Category(catRisultati)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double Avviamenti
        {
            get { return getVarD("Avviamenti"); }
        }
        [SdM(uSdM.m_sec, uSdM.m_sec)]
        [DisplayName("Velocità")]
        [Description("Velocità nella condotta premente")]
        [Category(catRisultati)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double V
        {
            get { return getVarD("V"); }
        }
        [DisplayName("Cadente")]
        [Description("Perdita di carico per unità di lunghezza [m/m]")]
        [Category(catRisultati)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double J
        {
            get { return getVarD("J"); }
        }
        [SdM(uSdM.m, uSdM.ft)]
        [DisplayName("Perdite distribuite")]
        [Description("Perdite di carico distribuite J·L")]
        [Category(catRisultati)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double PerditeDistribuite
        {
            get { return getVarD("PerditeDistribuite"); }
        }
        [SdM(uSdM.m, uSdM.ft)]
        [DisplayName("Perdite concentrate")]
        [Description("Perdite di carico concentrate ξ·V²/2g")]
        [Category(catRisultati)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double PerditeConcentrate
        {
            get { return getVarD("PerditeConcentrate"); }
        }
        [SdM(uSdM.m, uSdM.ft)]
        [Description("Prevalenza della pompa: dislivello geodetico più perdite di carico")]
        [Category(catRisultati)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double Prevalenza
        {
            get { return getVarD("Prevalenza"); }
        }
        [SdM(uSdM.kW, uSdM.kW)]
        [Description("Potenza assorbita dalla pompa P = γ·Q·H/η")]
        [Category(catRisultati)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double Potenza
        {
            get { return getVarD("Potenza"); }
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
                // Only Formula gets a list. Because the values are exclusive, the editor accepts
                // only the formulas of the shared list.
                if (context.PropertyDescriptor.Name.Equals("Formula")) return new StandardValuesCollection(_ListofFormula);
                else return null;
            }
        }
    }
}
