/*
 * Computes the flow one kerb opening takes in, from the opening length, the water depth and the
 * weir coefficient. recalc reads the three inputs through their properties and stores the result
 * as the variable Q in litres per second. Q has no setter, so only recalc changes it.
 */
using System;
using System.ComponentModel;

namespace selbeZa
{
    /// <summary>
    /// Single-instance calculator of a kerb inlet (bocca di lupo) in a sag: the opening works as a
    /// weir, Q = Cw·L·d^1.5 (FHWA HEC-22, curb-opening inlet, weir flow, Cw = 1.60 in SI units).
    /// </summary>
    public class csiCalcCaditoiaBoccaDiLupo : csiCalcRisorsa
    {
        private const string catCaditoia = "A) Bocca di lupo";

        public csiCalcCaditoiaBoccaDiLupo(csiComponent component)
            : base(component, 0)
        {
        }
        public csiCalcCaditoiaBoccaDiLupo(csiComponent component, int index)
            : base(component, index)
        {
        }

        public override void setDefault()
        {
            base.setDefault();
            L = 0.6;
            d = 0.05;
            // Cw is the SI value, matching L and d in metres. The m³/s result is then scaled by
            // 1000 to l/s.
            Cw = 1.60;
        }
        public override string objectName()
        {
            return "CalcCaditoiaBoccaDiLupo";
        }
        public override int csiType()
        {
            return 7323;
        }
        public override int getIcon(int mode)
        {
            return 1227;
        }

        public override bool recalc(string name)
        {
            // The "@create" call returns false before any computation, leaving the stored Q as it
            // is.
            if ("@create".Equals(name))
                return false;

            // Weir flow Q = Cw·L·d^1.5 [m³/s], stored in l/s.
            setVar("Q", Cw * L * Math.Pow(Math.Max(d, 0), 1.5) * 1000);
            // With the defaults L = 0.6 m, d = 0.05 m and Cw = 1.60: 0.05^1.5 ≈ 0.01118, so Q =
            // 1.60·0.6·0.01118·1000 ≈ 10.7 l/s. A negative depth is clamped to 0 first, so it
            // gives Q = 0 rather than NaN from the fractional power.
            return true;
        }

        #region PROPERTIES
        [SdM(uSdM.m, uSdM.m)]
        [DisplayName("Lunghezza")]
        [Description("Lunghezza dell'apertura della bocca di lupo")]
        [Category(catCaditoia)]
        public double L
        {
            get { return getVarD("L"); }
            set { setVar("L", value); }
        }
        [SdM(uSdM.m, uSdM.m)]
        [DisplayName("Tirante")]
        [Description("Tirante idrico nella cunetta davanti all'apertura")]
        [Category(catCaditoia)]
        public double d
        {
            get { return getVarD("d"); }
            set { setVar("d", value); }
        }
        [DisplayName("Coefficiente di stramazzo")]
        [Description("Coefficiente Cw della formula dello stramazzo Q = Cw·L·d^1,5 [m^0,5/s]\n1,60 per apertura senza depressione (HEC-22)")]
        [Category(catCaditoia)]
        public double Cw
        {
            get { return getVarD("Cw"); }
            set { setVar("Cw", value); }
        }
        [SdM(uSdM.litri_sec, uSdM.litri_sec)]
        [DisplayName("Portata intercettata")]
        [Description("Portata intercettata dalla bocca di lupo")]
        [Category(catCaditoia)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double Q
        {
            get { return getVarD("Q"); }
        }
        #endregion
    }
}
