/*
 * Holds the limit-state design settings: partial factors for concrete and steel, a switch for the
 * longitudinal reinforcement check under shear, and the environment and reinforcement type for the
 * cracking check. Every value is kept in the object's variable store through getVar and setVar.
 * The two cracking fields take their choices from lists held on NTC18 through the nested
 * converter. isSingle reports true for this type.
 */
using System;
using System.ComponentModel;

namespace selbeZa
{
    public class csiNTC18StatiLimite : csiObject
    {
        private const string catResistenza = "F1) Fattori di resistenza di calcolo Gamma";
        private const string catFessurazione = "F2) Verifica a Fessurazione"; 

        public csiNTC18StatiLimite(csiComponent component) : base(component)
        {
        }
        public csiNTC18StatiLimite(csiComponent component,int index) : base(component,index)
        {
            init();
        }
        public csiNTC18StatiLimite(csiComponent component, int index, bool bInit) : base(component, index)
        {
            if(bInit) init();
        }

        public override void init()
        {
            base.init();
        }
        public override void setDefault()
        {
            base.setDefault();
            // These defaults, 1.5 for concrete and 1.15 for steel, are written after
            // base.setDefault so they win over anything it stores under these keys.
            SLU_fcd = 1.5;
            SLU_fsd = 1.15;
        }

        public override string objectName()
        {
            return "NTC18StatiLimite";
        }
        public override int csiType()
        {
            return 3152;
        }
        public override bool isSingle()
        {
            return true;
        }

        [Description("Verifica armatura longitudinale per SLU di taglio"), Category("A) Generale")]
        [TypeConverter(typeof(csiObject.edsBooleanConverter))]
        public bool SLU_VerArmTaglio
        {
            get
            {
                // A stored "0" or an empty value reads as false before getVarB is reached, so a
                // key that was never set counts as unchecked. Any other text is handed to getVarB.
                string val = getVarS("SLU_VerArmTaglio");
                if (val.Equals("0") || val.Equals("")) return false;
                else
                    return getVarB("SLU_VerArmTaglio");
            }
            set { setVar("SLU_VerArmTaglio", value); }
        }

        [DisplayName("SLU per cls"), Description("SLU per cls"), Category("F1) Fattori di resistenza di calcolo Gamma")]
        public double SLU_fcd
        {
            get { return getVarD("SLU_fcd"); }
            set { setVar("SLU_fcd", value); }
        }
        [DisplayName("SLU per acciaio"), Description("SLU per acciaio"), Category("F1) Fattori di resistenza di calcolo Gamma")]
        public double SLU_fsd
        {
            get { return getVarD("SLU_fsd"); }
            set { setVar("SLU_fsd", value); }
        }

        [Description("Condizioni ambiente per SL fessurazione"), Category("F2) Verifica a Fessurazione")]
        [TypeConverter(typeof(csiNTC18StatiLimite.objStringConverter))]
        public string SLF_ambiente
        {
            // The first entry of NTC18._ListofTipoAmbiente is passed to getCheckString with the
            // key.
            get { return getCheckString("SLF_ambiente", NTC18._ListofTipoAmbiente[0]); }
            set { setVar("SLF_ambiente", value); }
        }
        [Description("Tipo di armatura per SL fessurazione"), Category("F2) Verifica a Fessurazione")]
        [TypeConverter(typeof(csiNTC18StatiLimite.objStringConverter))]
        public string SLF_armatura
        {
            // The first entry of NTC18._ListofTipoArmatura is passed to getCheckString with the
            // key.
            get { return getCheckString("SLF_armatura", NTC18._ListofTipoArmatura[0]); }
            set { setVar("SLF_armatura", value); }
        }

        public class objStringConverter : StringConverter
        {
            public override bool GetStandardValuesSupported(ITypeDescriptorContext context)
            {
                return true;
            }
            public override bool GetStandardValuesExclusive(ITypeDescriptorContext context)
            {
                // With exclusive values, the grid accepts nothing outside the NTC18 lists for the
                // two cracking fields.
                return true;
            }
            public override StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
            {
                // Only SLF_ambiente and SLF_armatura get lists; any other property gets null.
                if (context.PropertyDescriptor.Name.Equals("SLF_ambiente"))
                    return new StandardValuesCollection(NTC18._ListofTipoAmbiente);
                else if (context.PropertyDescriptor.Name.Equals("SLF_armatura"))
                    return new StandardValuesCollection(NTC18._ListofTipoArmatura);
                else
                    return null;
            }
        }
    } // class
} // NameSpace
