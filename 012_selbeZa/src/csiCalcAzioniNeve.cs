// Snow load on a roof per NTC 2018 §3.4: qs = mu1·qsk·CE (thermal coefficient Ct = 1), with qsk from the snow zone and the site altitude.
using System;
using System.ComponentModel;

namespace selbeZa
{
    /// <summary>
    /// The properties read and write named variables through getVarD, getCheckString and setVar.
    /// recalc writes the two results, qsk and qs, back the same way, and neither has a setter.
    /// </summary>
    public class csiCalcAzioniNeve : csiObject
    {
        const string catNeve = "A) Neve al suolo";
        const string catCopertura = "B) Copertura";

        /// <summary>
        /// The order of the zones is the index into the q0, k and a arrays of getQsk and into the
        /// drop-down list, so reordering or inserting a zone changes which coefficients every zone
        /// gets.
        /// </summary>
        public static string[] _ListofZona = { "I - Alpina", "I - Mediterranea", "II", "III" };
        /// <summary>
        /// The order matches the CE values 0.9, 1.0 and 1.1 that recalc picks by index: wind-swept,
        /// normal, sheltered.
        /// </summary>
        public static string[] _ListofEsposizione = { "Battuta dai venti", "Normale", "Riparata" };

        public csiCalcAzioniNeve(csiComponent component) : base(component, 0) { }
        public csiCalcAzioniNeve(csiComponent component, int index) : base(component, index) { }
        /// <summary>
        /// Only this overload calls init, and only when bInit is true.
        /// </summary>
        public csiCalcAzioniNeve(csiComponent component, int index, bool bInit) : base(component, index) { if (bInit) init(); }

        public override void setDefault()
        {
            base.setDefault();
            // Sets zone II and normal exposure. Altitude and slope are not set here.
            Zona = _ListofZona[2];
            Esposizione = _ListofEsposizione[1];
        }
        public override string objectName() { return "CalcAzioniNeve"; }
        public override int csiType() { return (int)c._ot_CalcAzioniNeve; }
        public override bool isSingle() { return true; }

        /// <summary>
        /// Characteristic snow load on the ground qsk [kN/m²] (§3.4.2): constant up to 200 m, then growing with the altitude as.
        /// </summary>
        public static double getQsk(string zona, double a_s)
        {
            // A zone name not in the list gives IndexOf −1, which Math.Max turns into 0, so an
            // unknown name gets the first zone's coefficients.
            int i = Math.Max(0, Array.IndexOf(_ListofZona, zona));
            double[] q0 = { 1.50, 1.50, 1.00, 0.60 };
            double[] k = { 1.39, 1.35, 0.85, 0.51 };
            double[] a = { 728, 602, 481, 481 };
            // Example for zone II at 500 m: k = 0.85 and (500/481)² ≈ 1.081, so qsk = 0.85·2.081 ≈
            // 1.77 kN/m². At 200 m the altitude branch would give 0.85·1.173 ≈ 1.00, so for zone
            // II the two branches meet near the limit.
            return a_s <= 200 ? q0[i] : k[i] * (1 + Math.Pow(a_s / a[i], 2));
        }

        /// <summary>Shape coefficient mu1 of a pitch with slope alfa [°] (Tab. 3.4.II).</summary>
        public static double getMu1(double alfa)
        {
            // The sign is dropped, so a pitch at −45° gets the same coefficient as one at 45°.
            alfa = Math.Abs(alfa);
            if (alfa <= 30) return 0.8;
            // mu1 falls linearly from 0.8 at 30° to 0 at 60°; at 45° it is 0.8·15/30 = 0.4.
            if (alfa < 60) return 0.8 * (60 - alfa) / 30;
            return 0;
        }

        public override bool recalc(string name)
        {
            // CE is picked by the index of Esposizione in _ListofEsposizione. A value not in the
            // list falls to index 0, giving CE = 0.9.
            double CE = new double[] { 0.9, 1.0, 1.1 }[Math.Max(0, Array.IndexOf(_ListofEsposizione, Esposizione))];
            setVar("qsk", getQsk(Zona, Altitudine));
            // This reads qsk back through the property, so it must come after the line that stores
            // it. Example for zone II, 500 m, 45° and normal exposure: 0.4·1.77·1.0 ≈ 0.71 kN/m².
            setVar("qs", getMu1(alfa) * qsk * CE);
            return true;
        }

        [Category(catNeve), Description("Zona di carico della neve (Fig. 3.4.1)")]
        [TypeConverter(typeof(objStringConverter))]
        public string Zona { get { return getCheckString("Zona", _ListofZona); } set { setVar("Zona", value); } }
        [SdMAttribute(uSdM.m, uSdM.m)]
        [Category(catNeve), DisplayName("Quota del sito"), Description("Altitudine del sito [m s.l.m.]")]
        public double Altitudine { get { return getVarD("Altitudine"); } set { setVar("Altitudine", value); } }
        [Category(catNeve), Description("Topografia del sito, per il coefficiente di esposizione CE")]
        [TypeConverter(typeof(objStringConverter))]
        public string Esposizione { get { return getCheckString("Esposizione", _ListofEsposizione); } set { setVar("Esposizione", value); } }
        [Category(catCopertura), DisplayName("Inclinazione falda"), Description("Inclinazione della falda [°]")]
        public double alfa { get { return getVarD("alfa"); } set { setVar("alfa", value); } }
        [SdMAttribute(uSdM.kN_mq, uSdM.kN_mq)]
        [Category(catNeve), DisplayName("qsk"), Description("Carico neve al suolo [kN/mq]")]
        public double qsk { get { return getVarD("qsk"); } }
        [SdMAttribute(uSdM.kN_mq, uSdM.kN_mq)]
        [Category(catCopertura), DisplayName("qs"), Description("Carico neve sulla copertura [kN/mq]")]
        public double qs { get { return getVarD("qs"); } }

        class objStringConverter : StringConverter
        {
            public override bool GetStandardValuesSupported(ITypeDescriptorContext context) { return true; }
            /// <summary>
            /// Exclusive standard values make the property grid offer only the listed strings, with
            /// no free text.
            /// </summary>
            public override bool GetStandardValuesExclusive(ITypeDescriptorContext context) { return true; }
            public override StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
            {
                if (context.PropertyDescriptor.Name.Equals("Zona")) return new StandardValuesCollection(_ListofZona);
                if (context.PropertyDescriptor.Name.Equals("Esposizione")) return new StandardValuesCollection(_ListofEsposizione);
                // Any other property name gets no list.
                return null;
            }
        }
    }
}
