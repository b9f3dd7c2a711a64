// An embedded retaining wall (type 651): a diaphragm or a row of piles with its capping beam, the level difference it holds,
// the survey of its uphill soil and the water tables on both sides.
using System.ComponentModel;

namespace selbeZa
{
    /// <summary>
    /// An embedded retaining wall record holding its name, section type, geometry, capping beam,
    /// uphill survey and the water tables on both sides, each stored as a variable keyed by the
    /// property name. Lengths carry SdMAttribute with metres and feet. Tipo and the two Falda
    /// properties draw their choices from the static lists through the nested converter, and their
    /// getters pass each list's first entry to getCheckString.
    /// </summary>
    public class csiParatia : csiObject
    {
        /// <summary>
        /// Shared static arrays: the converter offers them as choices, and the getters pass their
        /// first entries, "Rettangolare" and "Assente", to getCheckString.
        /// </summary>
        public static string[] _ListofTipo = { "Rettangolare", "Pali" };
        public static string[] _ListofFalda = { "Assente", "Presente" };

        public csiParatia(csiComponent component) : base(component, 0) { }

        public csiParatia(csiComponent component, int index) : base(component, index) { }

        public override string objectName() { return "Paratia"; }

        public override int csiType() { return (int)csiOType.oParatia; }

        /// <summary>
        /// Supplies exclusive choice lists chosen by property name. "Tipo" gets the section types,
        /// any name starting with "Falda" (FaldaMonte and FaldaValle) gets the water-table states,
        /// and any other name gets null.
        /// </summary>
        class objStringConverter : StringConverter
        {
            public override bool GetStandardValuesSupported(ITypeDescriptorContext context) { return true; }
            public override bool GetStandardValuesExclusive(ITypeDescriptorContext context) { return true; }
            public override StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
            {
                if (context.PropertyDescriptor.Name.Equals("Tipo")) return new StandardValuesCollection(_ListofTipo);
                if (context.PropertyDescriptor.Name.StartsWith("Falda")) return new StandardValuesCollection(_ListofFalda);
                return null;
            }
        }

        [Description("Nome della paratia"), Category("A) Generale")]
        public string Nome { get { return getVarS("Nome"); } set { setVar("Nome", value); } }

        /// <summary>
        /// The setter stores any string directly; the converter limits the choices only in the
        /// property grid.
        /// </summary>
        [Description("Sezione: setto rettangolare o fila di pali"), Category("A) Generale")]
        [TypeConverter(typeof(objStringConverter))]
        public string Tipo { get { return getCheckString("Tipo", _ListofTipo[0]); } set { setVar("Tipo", value); } }

        [SdMAttribute(uSdM.m, uSdM.ft)]
        [Description("Dislivello tra terreno di monte e di valle"), Category("B) Geometria")]
        public double Dislivello { get { return getVarD("Dislivello"); } set { setVar("Dislivello", value); } }

        /// <summary>
        /// Per its description, the height is the level difference plus the embedment, so a 10 m
        /// wall holding 4 m has 6 m embedded.
        /// </summary>
        [SdMAttribute(uSdM.m, uSdM.ft)]
        [DisplayName("Altezza paratia"), Description("Altezza totale della paratia (dislivello e infissione)"), Category("B) Geometria")]
        public double HParatia { get { return getVarD("HParatia"); } set { setVar("HParatia", value); } }

        [SdMAttribute(uSdM.m, uSdM.ft)]
        [Description("Lunghezza della paratia"), Category("B) Geometria")]
        public double Lunghezza { get { return getVarD("Lunghezza"); } set { setVar("Lunghezza", value); } }

        /// <summary>
        /// Spessore describes the rectangular section, while DiamPali and IntPali describe the row
        /// of piles; all three are kept whatever Tipo holds.
        /// </summary>
        [SdMAttribute(uSdM.m, uSdM.ft)]
        [Description("Spessore del setto"), Category("B) Geometria")]
        public double Spessore { get { return getVarD("Spessore"); } set { setVar("Spessore", value); } }

        [SdMAttribute(uSdM.m, uSdM.ft)]
        [DisplayName("Diametro pali"), Description("Diametro dei pali"), Category("B) Geometria")]
        public double DiamPali { get { return getVarD("DiamPali"); } set { setVar("DiamPali", value); } }

        [SdMAttribute(uSdM.m, uSdM.ft)]
        [DisplayName("Interasse pali"), Description("Interasse dei pali"), Category("B) Geometria")]
        public double IntPali { get { return getVarD("IntPali"); } set { setVar("IntPali", value); } }

        [SdMAttribute(uSdM.m, uSdM.ft)]
        [DisplayName("Base cordolo"), Description("Base del cordolo di testa"), Category("C) Cordolo")]
        public double BCordolo { get { return getVarD("BCordolo"); } set { setVar("BCordolo", value); } }

        [SdMAttribute(uSdM.m, uSdM.ft)]
        [DisplayName("Altezza cordolo"), Description("Altezza del cordolo di testa"), Category("C) Cordolo")]
        public double HCordolo { get { return getVarD("HCordolo"); } set { setVar("HCordolo", value); } }

        /// <summary>
        /// Stores the survey's name as a plain string; this class does not look it up.
        /// </summary>
        [DisplayName("Terreno di monte"), Description("Sondaggio del terreno di monte"), Category("D) Terreno")]
        public string TerrenoMonte { get { return getVarS("TerrenoMonte"); } set { setVar("TerrenoMonte", value); } }

        [DisplayName("Falda di monte"), Description("Falda a monte"), Category("D) Terreno")]
        [TypeConverter(typeof(objStringConverter))]
        public string FaldaMonte { get { return getCheckString("FaldaMonte", _ListofFalda[0]); } set { setVar("FaldaMonte", value); } }

        [DisplayName("Falda di valle"), Description("Falda a valle"), Category("D) Terreno")]
        [TypeConverter(typeof(objStringConverter))]
        public string FaldaValle { get { return getCheckString("FaldaValle", _ListofFalda[0]); } set { setVar("FaldaValle", value); } }
    }
}
