/*
 * Computes horizontal and vertical seismic coefficients, Kh and Kv, for four checks of an embedded
 * wall and stores them for display and export. Picking Beta_SLV or Beta_SLD from the drop-down
 * lists triggers update. update first derives the overturning and stability beta values. It then
 * drives the shared NTC18.Sisma calculator four times, each time setting acceleration and beta,
 * calling calc and storing the rounded results. getParameters exports the stored coefficients
 * together with the accelerations. The Kh and Kv properties have no setters, so update is the only
 * code here that writes them.
 */
using System;
using System.ComponentModel;
using System.Globalization;

namespace selbeZa
{
    public class csiNTC18SismaParatie : csiNTC18Sisma
    {
        /// <summary>
        /// These are the choices offered for Beta_SLV, and the getter passes the first entry to
        /// getCheckString with the key.
        /// </summary>
        public static string[] _ListofBetaSLV = { "0.38", "1" };
        public static string[] _ListofBetaSLD = { "0.47", "1" };

        /// <summary>
        /// Unlike the other two constructors, this one never calls init, so no coefficients are
        /// computed until update runs.
        /// </summary>
        public csiNTC18SismaParatie(csiComponent component) : base(component)
        {
        }
        public csiNTC18SismaParatie(csiComponent component, int index) : base(component, index)
        {
            init();
        }
        public csiNTC18SismaParatie(csiComponent component, int index, bool bInit) : base(component, index)
        {
            if (bInit) init();
        }

        public override void setDefault()
        {
            base.setDefault();
        }
        public override void init()
        {
            // update runs after base init, so an object built through an initialising constructor
            // has all its coefficients computed at once.
            base.init();
            update();
        }

        public override string objectName()
        {
            return "NTC18SismaParatie";
        }
        public override int csiType()
        {
            return 3338;
        }

        public class objStringConverter : StringConverter
        {
            public override bool GetStandardValuesSupported(ITypeDescriptorContext context)
            {
                return true;
            }
            /// <summary>
            /// Exclusive standard values make the property grid accept only the listed entries,
            /// with no free text.
            /// </summary>
            public override bool GetStandardValuesExclusive(ITypeDescriptorContext context)
            {
                return true;
            }
            public override StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
            {
                // The list is chosen by property name; any other property gets null, so no list is
                // offered for it.
                if (context.PropertyDescriptor.Name.Equals("Beta_SLV"))
                    return new StandardValuesCollection(csiNTC18SismaParatie._ListofBetaSLV);
                else if (context.PropertyDescriptor.Name.Equals("Beta_SLD"))
                    return new StandardValuesCollection(csiNTC18SismaParatie._ListofBetaSLD);
                else
                    return null;
            }
        }

        /// <summary>
        /// Picks the stability beta from ag/g bands and soil class. Above 0.2 up to 0.4 gives 0.30
        /// on soil A, else 0.28. Above 0.1 up to 0.2 gives 0.27 or 0.24. Up to 0.1 gives 0.20
        /// whatever the soil. For example, agg 0.15 on soil C gives 0.24, and exactly 0.2 falls in
        /// the middle band. Above 0.4 no branch matches and 0.0 is returned.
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
            // NTC18.Sisma is reached through the type name, so its state is shared by every
            // object. Topography and soil are set before any calc because all four passes use
            // them.
            NTC18.Sisma.topografia = this.Topografia;
            NTC18.Sisma.suolo = this.Suolo;

            // Overturning beta is 1 when Beta_SLV is 1, otherwise 1.5 times it, so "0.38" gives
            // 0.57.
            double betaRib = System.Convert.ToDouble(this.Beta_SLV, CultureInfo.InvariantCulture);
            if (betaRib == 1) setVar("Beta_Rib", Math.Round(betaRib, 4));
            else setVar("Beta_Rib", Math.Round(1.5 * betaRib, 4));

            // Both derived betas are stored before the calc passes because Beta_Stab and Beta_Rib
            // are read back from storage further down.
            setVar("Beta_Stab", Math.Round(getBetaStab(ag_g_SLV), 4));

            // ag_g is a fraction of g and is turned into m/s² here. This acceleration stays set
            // for the stability and overturning passes, which change only beta.
            NTC18.Sisma.ag = ag_g_SLV * 9.81;
            NTC18.Sisma.beta = System.Convert.ToDouble(this.Beta_SLV, CultureInfo.InvariantCulture);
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

            // The SLD pass must come last because it replaces the shared acceleration with
            // ag_g_SLD.
            NTC18.Sisma.ag = ag_g_SLD * 9.81;
            NTC18.Sisma.beta = System.Convert.ToDouble(this.Beta_SLD, CultureInfo.InvariantCulture);
            NTC18.Sisma.calc();
            setVar("Kh_SLD", Math.Round(NTC18.Sisma.Kh, 4));
            setVar("Kv_SLD", Math.Round(NTC18.Sisma.Kv, 4));
        }

        public override csiParameter.ParametersList getParameters()
        {
            csiParameter.ParametersList pl = new csiParameter.ParametersList("Sisma");
            // Accelerations are exported in m/s², not as fractions of g. The coefficients are the
            // stored values rounded to four decimals by the last update.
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
        [TypeConverter(typeof(csiNTC18SismaParatie.objStringConverter))]
        public string Beta_SLV
        {
            get { return getCheckString("Beta_SLV",csiNTC18SismaParatie._ListofBetaSLV[0]); }
            // Setting beta recomputes all eight coefficients at once, not only the SLV pair.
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
        [TypeConverter(typeof(csiNTC18SismaParatie.objStringConverter))]
        public string Beta_SLD
        {
            // Passes the first SLD list entry to getCheckString with the key.
            get { return getCheckString("Beta_SLD", csiNTC18SismaParatie._ListofBetaSLD[0]); }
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
