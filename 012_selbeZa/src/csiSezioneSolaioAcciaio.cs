// The steel floor's section (its rolled profile and steel strength) and its project, the parent objects of the ULS check points.
namespace selbeZa
{
    public class csiSezioneSolaioAcciaio : csiObject
    {
        public csiSezioneSolaioAcciaio(csiComponent component) : base(component, 0) { }
        public csiSezioneSolaioAcciaio(csiComponent component, int index) : base(component, index) { }

        public override string objectName() { return "SezioneSolaioAcciaio"; }
        public override int csiType() { return (int)c._ot_SezioneSolaioAcciaio; }

        /// <summary>The typology of the rolled profile (its Wply in cm³ and Avz in cm²).</summary>
        public string Profilato
        {
            get { return getVarS("Profilato"); }
            set { setVar("Profilato", value); }
        }

        /// <summary>Characteristic yield strength of the steel, MPa.</summary>
        public double fyk
        {
            get { return getVarD("fyk"); }
            set { setVar("fyk", value); }
        }

        /// <summary>Partial factors of steel at ULS (NTC 2018 §4.2.4.1.1): γM0 = 1.05 (section resistance), γM1 = 1.05 (instability), γM2 = 1.25 (net section).</summary>
        public double[] getGammaMatSLU()
        {
            return new double[] { 1.05, 1.05, 1.25 };
        }
    }

    public class csiProgettoSolaioAcciaio : csiObject
    {
        public csiProgettoSolaioAcciaio(csiComponent component) : base(component, 0) { }
        public csiProgettoSolaioAcciaio(csiComponent component, int index) : base(component, index) { }

        public override string objectName() { return "ProgettoSolaioAcciaio"; }
        public override int csiType() { return (int)c._ot_ProgettoSolaioAcciaio; }
    }
}
