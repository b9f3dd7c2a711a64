/*
 * Sizes the storage for a transformed area. recalc turns the rain law and the allowed unit
 * discharge into inflow and outflow volumes as functions of the duration, and finds the duration
 * where their difference peaks. It stores that duration, the volume, the volume per hectare and
 * the allowed discharge as results without setters.
 */
using System;
using System.ComponentModel;

namespace selbeZa
{
    /// <summary>
    /// Single-instance calculator of hydraulic invariance: the storage volume a new impervious area needs so that its discharge
    /// stays under the allowed unit discharge, by the "sole piogge" method with the rain law h = a·t^n (h in mm, t in hours).
    /// </summary>
    public class csiCalcInvarianza : csiCalcRisorsa
    {
        private const string catSuperficie = "A) Superficie";
        private const string catPioggia = "B) Legge di pioggia";
        private const string catRisultati = "C) Risultati";

        public csiCalcInvarianza(csiComponent component)
            : base(component, 0)
        {
        }
        public csiCalcInvarianza(csiComponent component, int index)
            : base(component, index)
        {
        }

        public override void setDefault()
        {
            base.setDefault();
            Superficie = 1;
            Phi = 0.9;
            a = 50;
            n = 0.4;
            ulim = 10;
        }
        public override string objectName()
        {
            return "CalcInvarianza";
        }
        public override int csiType()
        {
            return 7312;
        }

        public override bool recalc(string name)
        {
            if (name.Equals("@create"))
                return false;

            // Metodo delle sole piogge: V(t) = φ·A·a·t^n − Qu·t, largest where dV/dt = 0, at the critical duration
            // tw = (Qu/(n·φ·A·a))^(1/(n−1)) (A in m², h in m, t in hours, Qu in m³/h). V has a maximum only for n < 1.
            double k = Phi * Superficie * 1e4 * a / 1000;
            // k is the runoff volume in m³ of a one-hour rain, φ·A[m²]·a/1000. Quh converts l/s
            // per hectare to m³/h, since 1 l/s = 3.6 m³/h. With the defaults, k =
            // 0.9·10000·50/1000 = 450 m³ and Quh = 10·1·3.6 = 36 m³/h.
            double Quh = ulim * Superficie * 3.6;
            double tw = 0, W = 0;
            // Outside these ranges tw and W stay 0.
            if (k > 0 && Quh > 0 && n > 0 && n < 1)
            {
                tw = Math.Pow(Quh / (n * k), 1 / (n - 1));
                // With the defaults, tw = (36/(0.4·450))^(1/−0.6) = 0.2^(−1.667) ≈ 14.6 h. Then W
                // = 450·14.6^0.4 − 36·14.6 ≈ 1316 − 526 ≈ 790 m³, which at the optimum equals
                // Quh·tw·(1/n − 1).
                W = k * Math.Pow(tw, n) - Quh * tw;
            }
            // Qu is stored in l/s as the unit discharge times the hectares, 10 l/s with the
            // defaults. It is written even when no volume is computed.
            setVar("Qu", ulim * Superficie);
            setVar("tw", tw);
            setVar("W", W);
            // A zero area gives 0 instead of a division; with the defaults this is about 790
            // m³/ha.
            setVar("Wspec", Superficie > 0 ? W / Superficie : 0);
            return true;
        }

        #region PROPERTIES
        [SdM(uSdM.ha, uSdM.ha)]
        [Description("Superficie oggetto di trasformazione")]
        [Category(catSuperficie)]
        public double Superficie
        {
            get { return getVarD("Superficie"); }
            set { setVar("Superficie", value); }
        }
        [DisplayName("Coefficiente di deflusso")]
        [Description("Coefficiente di deflusso medio dopo la trasformazione")]
        [Category(catSuperficie)]
        public double Phi
        {
            get { return getVarD("Phi"); }
            set { setVar("Phi", value); }
        }
        [SdM(uSdM.litri_sec_ha, uSdM.litri_sec_ha)]
        [DisplayName("Portata unitaria ammessa")]
        [Description("Portata specifica massima ammessa allo scarico")]
        [Category(catSuperficie)]
        public double ulim
        {
            get { return getVarD("ulim"); }
            set { setVar("ulim", value); }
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
        [SdM(uSdM.litri_sec, uSdM.litri_sec)]
        [DisplayName("Portata scaricata")]
        [Description("Portata massima ammessa allo scarico")]
        [Category(catRisultati)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double Qu
        {
            get { return getVarD("Qu"); }
        }
        [SdM(uSdM.ore, uSdM.ore)]
        [DisplayName("Durata critica")]
        [Description("Durata dell'evento che richiede il massimo volume di invaso")]
        [Category(catRisultati)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double tw
        {
            get { return getVarD("tw"); }
        }
        [SdM(uSdM.mc, uSdM.mc)]
        [DisplayName("Volume di invaso")]
        [Description("Volume di invaso necessario")]
        [Category(catRisultati)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double W
        {
            get { return getVarD("W"); }
        }
        [SdM(uSdM.mc_ha, uSdM.mc_ha)]
        [DisplayName("Volume specifico")]
        [Description("Volume di invaso per ettaro di superficie")]
        [Category(catRisultati)]
        [TypeConverter(typeof(edsLibraryDoubleConverter))]
        public double Wspec
        {
            get { return getVarD("Wspec"); }
        }
        #endregion
    }
}
