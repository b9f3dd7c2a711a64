// A group of reinforcement bars of a concrete element (footing, wall): linked to the element, at one of the positions
// its project offers, of one of the bar shapes it offers.
using System.Collections.Generic;
using System.ComponentModel;

namespace selbeZa
{
    public class csiFerroCA : csiObject
    {
        /// <summary>
        /// Shared by all bars: the project that opens the bar list sets the positions and shapes of its element
        /// (setPosizioni, setTipoFerri), and the drop-downs offer them.
        /// </summary>
        public static string[] _ListofPosizioni = new string[] { "" };
        public static string[] _ListofTipoFerri = new string[] { "" };

        public csiFerroCA(csiComponent component) : base(component, 0) { }
        public csiFerroCA(csiComponent component, int index) : base(component, index) { init(); }
        public csiFerroCA(csiComponent component, int index, bool bInit) : base(component, index) { if (bInit) init(); }

        public override string objectName() { return "FerroCA"; }
        public override string objectListName() { return "FerriCA"; }
        public override int csiType() { return eTypeObj.OT_FERROCA; }

        public static void setPosizioni(string[] posizioni) { _ListofPosizioni = posizioni; }
        public static void setTipoFerri(string[] tipi) { _ListofTipoFerri = tipi; }

        [Description("Posizione dell'armatura"), Category("A) Generale"), TypeConverter(typeof(objStringConverter))]
        public string Posizione
        {
            get { return getCheckString("Posizione", _ListofPosizioni[0]); }
            set { setVar("Posizione", value); }
        }

        [Description("Tipo di ferro"), Category("A) Generale"), TypeConverter(typeof(objStringConverter))]
        public string Tipo
        {
            get { return getCheckString("Tipo", _ListofTipoFerri[0]); }
            set { setVar("Tipo", value); }
        }

        class objStringConverter : StringConverter
        {
            public override bool GetStandardValuesSupported(ITypeDescriptorContext context) { return true; }
            public override bool GetStandardValuesExclusive(ITypeDescriptorContext context) { return true; }
            public override StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
            {
                if (context.PropertyDescriptor.Name.Equals("Posizione")) return new StandardValuesCollection(_ListofPosizioni);
                if (context.PropertyDescriptor.Name.Equals("Tipo")) return new StandardValuesCollection(_ListofTipoFerri);
                return null;
            }
        }
    }
}
