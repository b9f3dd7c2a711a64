/*
 * Computes horizontal and vertical seismic coefficients, Kh and Kv, for the SLV, overturning,
 * stability and SLD checks of a retaining wall and stores them as read-only values. The Beta_SLV
 * and Beta_SLD setters call update. update derives the overturning and stability betas and runs
 * the shared NTC18.Sisma calculator once per check, setting acceleration and beta before each
 * calc. getParameters exports the stored results with the accelerations in m/s².
 */
using System;
using System.ComponentModel;

namespace selbeZa
{
    public class csiNTC18SismaMuri : csiNTC18Sisma
    {
        /// <summary>
        /// These are the SLV beta choices, and the getter hands the first entry to getCheckString
        /// with the key.
        /// </summary>
        public static string[] _ListofBetaSLV = { "0.38", "1" };
        public static string[] _ListofBetaSLD = { "0.47", "1" };

        /// <summary>
        /// This constructor skips init, so the coefficients stay uncomputed until update is called.
        /// </summary>
        public csiNTC18SismaMuri(csiComponent component) : base(component)
        {
        }
        public csiNTC18SismaMuri(csiComponent component, int index) : base(component, index)
        {
            init();
        }
        public csiNTC18SismaMuri(csiComponent component, int index, bool bInit) : base(component, index)
        {
            if (bInit) init();
        }

        public override void setDefault()
        {
            base.setDefault();
        }
        public override void init()
        {
            base.init();
            // update runs after base init, so any object built with initialisation already has all
            // its coefficients filled in.
            update();
        }

        public override string objectName()
        {
            return "NTC18SismaMuri";
        }
        public override int csiType()
        {
            return 3253;
        }

        public class objStringConverter : StringConverter
        {
            public override bool GetStandardValuesSupported(ITypeDescriptorContext context)
            {
                return true;
            }
            /// <summary>
            /// Exclusive standard values limit the grid to the listed strings.
            /// </summary>
            public override bool GetStandardValuesExclusive(ITypeDescriptorContext context)
            {
                return true;
            }
            public override StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
            {
                // The list is chosen by property name; any other property gets null and so has no
                // list.
                if (context.PropertyDescriptor.Name.Equals("Beta_SLV"))
                    return new StandardValuesCollection(csiNTC18SismaMuri._ListofBetaSLV);
                else if (context.PropertyDescriptor.Name.Equals("Beta_SLD"))
                    return new StandardValuesCollection(csiNTC18SismaMuri._ListofBetaSLD);
                else
                    return null;
            }
        }

        /// <summary>
        /// Maps ag/g and soil class to the stability beta. Over 0.2 up to 0.4 gives 0.30 on soil A,
        /// 0.28 otherwise. Over 0.1 up to 0.2 gives 0.27 or 0.24. Up to 0.1 gives 0.20. For
        /// example, agg 0.3 on soil A gives 0.30, and agg 0.1 exactly gives 0.20. Values above 0.4
        /// match no branch and give 0.0.
        /// </summary>
        public double getBetaStab(double agg)
        {
            double agout = 0.0;
            if (agg > 0.2 && agg <= 0.4)
            {
                if (this.Suolo.Equals("A"))
                    agout = 0.30;
                else
                    agout = 0.28;
            }
            if (agg > 0.1 && agg <= 0.2)
            {
                if (this.Suolo.Equals("A"))
                    agout = 0.27;
                else
                    agout = 0.24;
            }
            if (agg <= 0.1)
                agout = 0.20;

            return agout;
        }

        public override void update()
        {
            // The calculator is shared static state, so topography and soil must be set before
            // every calc that follows.
            NTC18.Sisma.topografia = this.Topografia;
            NTC18.Sisma.suolo = this.Suolo;

            // The overturning beta keeps 1 as is and otherwise takes 1.5 times Beta_SLV, so "0.38"
            // becomes 0.57.
            double betaRib = System.Convert.ToDouble(this.Beta_SLV, System.Globalization.CultureInfo.InvariantCulture);
            if (betaRib == 1) setVar("Beta_Rib", Math.Round(betaRib, 4));
            else setVar("Beta_Rib", Math.Round(1.5 * betaRib, 4));

            // Beta_Rib and Beta_Stab are stored first because the calc passes below read them back
            // through their properties.
            setVar("Beta_Stab", Math.Round(getBetaStab(ag_g_SLV), 4));

            // ag_g is converted from a fraction of g to m/s². The same SLV acceleration serves the
            // stability and overturning passes, which change only beta.
            NTC18.Sisma.ag = ag_g_SLV * 9.81;
            NTC18.Sisma.beta = System.Convert.ToDouble(this.Beta_SLV, System.Globalization.CultureInfo.InvariantCulture);
            NTC18.Sisma.calc();
            setVar("Kh_SLV", Math.Round(NTC18.Sisma.Kh, 4));
            setVar("Kv_SLV", Math.Round(NTC18.Sisma.Kv, 4));

            NTC18.Sisma.beta = this.Beta_Stab;
            NTC18.Sisma.calc();
            setVar("Kh_Stab", Math.Round(NTC18.Sisma.Kh, 4));
            setVar("Kv_Stab", Math.Round(NTC18.Sisma.Kv, 4));

            NTC18.Sisma.beta = this.Beta_Rib;
            NTC18.Sisma.calc();
            setVar("Kh_Rib", Math.Round(NTC18.Sisma.Kh, 4));
            setVar("Kv_Rib", Math.Round(NTC18.Sisma.Kv, 4));

            // The SLD pass is last because it overwrites the shared acceleration with ag_g_SLD.
            NTC18.Sisma.ag = ag_g_SLD * 9.81;
            NTC18.Sisma.beta = System.Convert.ToDouble(this.Beta_SLD, System.Globalization.CultureInfo.InvariantCulture);
            NTC18.Sisma.calc();
            setVar("Kh_SLD", Math.Round(NTC18.Sisma.Kh, 4));
            setVar("Kv_SLD", Math.Round(NTC18.Sisma.Kv, 4));
        }

        public override csiParameter.ParametersList getParameters()
        {
            csiParameter.ParametersList pl = new csiParameter.ParametersList("Sisma");
            // Accelerations are exported in m/s². The coefficients are whatever the last update
            // stored, rounded to four decimals.
            pl.set("ag_SLV", (this.ag_g_SLV * 9.81));
            pl.set("Kh_SLV", this.Kh_SLV);
            pl.set("Kv_SLV", this.Kv_SLV);
            pl.set("Kh_Rib", this.Kh_Rib);
            pl.set("Kv_Rib", this.Kv_Rib);
            pl.set("Kh_Stab", this.Kh_Stab);
            pl.set("Kv_Stab", this.Kv_Stab);
            pl.set("ag_SLD", (this.ag_g_SLD * 9.81));
            pl.set("Kh_SLD", this.Kh_SLD);
            pl.set("Kv_SLD", this.Kv_SLD);
            return pl;
        }

        // Beta SLV
        [Position(-1,3,-1)]
        [DisplayName("Beta"), Description("Coefficiente Beta"), Category("B) SLV (Pvr=10%)")]
        [TypeConverter(typeof(csiNTC18SismaMuri.objStringConverter))]
        public string Beta_SLV
        {
            get { return getCheckString("Beta_SLV",csiNTC18SismaMuri._ListofBetaSLV[0]); }
            // Any change of beta reruns update, refreshing all eight coefficients.
            set { setVar("Beta_SLV", value); update(); }
        }
        [DisplayName("Kh"), Description("Valore di Kh"), Category("B) SLV (Pvr=10%)")]
        public double Kh_SLV
        {
            get { return getVarD("Kh_SLV"); }
        }
        [DisplayName("Kv"), Description("Valore di Kv"), Category("B) SLV (Pvr=10%)")]
        public double Kv_SLV
        {
            get { return getVarD("Kv_SLV"); }
        }

        // Beta Ribaltamento
        [DisplayName("Beta"), Description("Coefficiente Beta"), Category("V.1) Verifica a ribaltamento")]
        public double Beta_Rib
        {
            get { return getVarD("Beta_Rib"); }
        }
        [DisplayName("Kh"), Description("Valore di Kh"), Category("V.1) Verifica a ribaltamento")]
        public double Kh_Rib
        {
            get { return getVarD("Kh_Rib"); }
        }
        [DisplayName("Kv"), Description("Valore di Kv"), Category("V.1) Verifica a ribaltamento")]
        public double Kv_Rib
        {
            get { return getVarD("Kv_Rib"); }
        }

        // Beta verifica di stabilita
        [DisplayName("Beta"), Description("Coefficiente Beta"), Category("V.2) Verifica di stabilità")]
        public double Beta_Stab
        {
            get { return getVarD("Beta_Stab"); }
        }
        [DisplayName("Kh"), Description("Valore di Kh"), Category("V.2) Verifica di stabilità")]
        public double Kh_Stab
        {
            get { return getVarD("Kh_Stab"); }
        }
        [DisplayName("Kv"), Description("Valore di Kv"), Category("V.2) Verifica di stabilità")]
        public double Kv_Stab
        {
            get { return getVarD("Kv_Stab"); }
        }

        // Beta SLD
        [Position(-1, 3, -1)]
        [DisplayName("Beta"), Description("Coefficiente Beta"), Category("C) SLD (Pvr=63%)")]
        [TypeConverter(typeof(csiNTC18SismaMuri.objStringConverter))]
        public string Beta_SLD
        {
            // Hands the first SLD list entry to getCheckString with the key.
            get { return getCheckString("Beta_SLD", csiNTC18SismaMuri._ListofBetaSLD[0]); }
            set { setVar("Beta_SLD", value); update(); }
        }
        [DisplayName("Kh"), Description("Valore di Kh"), Category("C) SLD (Pvr=63%)")]
        public double Kh_SLD
        {
            get { return getVarD("Kh_SLD"); }
        }
        [DisplayName("Kv"), Description("Valore di Kv"), Category("C) SLD (Pvr=63%)")]
        public double Kv_SLD
        {
            get { return getVarD("Kv_SLD"); }
        }
    } // class
} // NameSpace
