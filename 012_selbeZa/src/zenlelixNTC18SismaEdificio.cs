/*
 * Building variant of the NTC18 seismic object. It stores no coefficients of its own and exports
 * only the SLV ground acceleration. init and setDefault just defer to the base class. The nested
 * converter returns null for every property, so no drop-down list is offered.
 */
using System;
using System.ComponentModel;

namespace selbeZa
{
    public class csiNTC18SismaEdificio : csiNTC18Sisma
    {
        public csiNTC18SismaEdificio(csiComponent component) : base(component)
        {
        }
        public csiNTC18SismaEdificio(csiComponent component, int index) : base(component, index)
        {
            init();
        }
        public csiNTC18SismaEdificio(csiComponent component, int index, bool bInit) : base(component, index)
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
        }

        public override string objectName()
        {
            return "NTC18SismaEdificio";
        }
        public override int csiType()
        {
            return 3332;
        }

        public class objStringConverter : StringConverter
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
                return null;
            }
        }

        /// <summary>
        /// Uses the same banding as the wall classes. ag/g over 0.2 up to 0.4 gives 0.30 on soil A
        /// or 0.28 otherwise. Over 0.1 up to 0.2 gives 0.27 or 0.24. Up to 0.1 gives 0.20, and
        /// above 0.4 gives 0.0.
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

        public override csiParameter.ParametersList getParameters()
        {
            csiParameter.ParametersList pl = new csiParameter.ParametersList("Sisma");
            // ag_g_SLV is a fraction of g, and multiplying by 9.81 exports it in m/s², so 0.25
            // becomes 2.4525.
            pl.set("ag_SLV", (this.ag_g_SLV * 9.81));
            return pl;
        }

    } // class
} // NameSpace
