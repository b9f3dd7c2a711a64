// A longitudinal profile (type 5026): a named chain of linked elements (reaches, pipes, roads) drawn along its length.
using System;
using System.ComponentModel;

namespace selbeZa
{
    public partial class csiProfilo : csiObject
    {
        const string catGenerale = "A) Generale";

        /// <summary>
        /// Stored as an int in Tipo, where generic is 0, pipe 1 and road 2.
        /// </summary>
        public enum TipoProf { tpGenerico = 0, tpCondotta, tpStrada }

        public enum targetType { Punti = 0, Linea }

        /// <summary>
        /// Constants for the drawing mode: 0 draws a single drawing, 1 draws several.
        /// </summary>
        public static class ViewType
        {
            public const int mode_singledrawing = 0;
            public const int mode_multidrawing = 1;
        }

        /// <summary>What a profile view draws of each element.</summary>
        public class ViewOption
        {
            /// <summary>
            /// Every option starts true, so an element is fully drawn unless a flag is cleared.
            /// </summary>
            public bool bAsseProgetto = true;
            public bool bCieloProgetto = true;
            public bool bFondoProgetto = true;
            public bool bh = true;
        }

        public csiProfilo(csiComponent component) : base(component, 0) { }

        public csiProfilo(csiComponent component, int index) : base(component, index) { }

        public override string objectName() { return "Profilo"; }

        public override string objectListName() { return "Profili"; }

        public override int csiType() { return (int)objectType.tProfilo; }

        [DescriptionAttribute("Nome"), CategoryAttribute(catGenerale), Position(1, 1, 1), Json(true)]
        public string Nome
        {
            get { return getVarS("Nome"); }
            set { setVar("Nome", value); }
        }

        [DescriptionAttribute("Descrizione"), CategoryAttribute(catGenerale), Json(true)]
        public string Descrizione
        {
            get { return getVarS("Descrizione"); }
            set { setVar("Descrizione", value); }
        }

        [DescriptionAttribute("Tipo"), CategoryAttribute(catGenerale), Json(true)]
        public int Tipo
        {
            get { return getVarI("Tipo"); }
            set { setVar("Tipo", value); }
        }

        /// <summary>The elements in order along the profile, from the "Elementi" links (null when there are none).</summary>
        [Browsable(false)]
        public csiObjectLink[] Elementi
        {
            get
            {
                // The links are kept as one ';'-separated string. Empty pieces are dropped, so
                // "a;;b;" gives two links, while ";" alone gives an empty array rather than null.
                string s = getVarS("Elementi");
                if (s.Equals("")) return null;
                return Array.ConvertAll(s.Split(new char[] { ';' }, StringSplitOptions.RemoveEmptyEntries), l => new csiObjectLink(l));
            }
        }

        /// <summary>
        /// null is stored as "", which makes Elementi return null.
        /// </summary>
        public void setElements(string links) { setVar("Elementi", links ?? ""); }

        public override void setDefault()
        {
            Nome = "";
            Descrizione = "";
            Tipo = (int)TipoProf.tpGenerico;
            // Resets the links to none. The drawing scales and Fondamentale are not touched here.
            setVar("Elementi", "");
        }

        /// <summary>A new profile of that type over the linked elements (the next free "P" name when nome is ""); null without elements.</summary>
        public static csiProfilo add(csiComponent component, int tipo, string nome, string elements)
        {
            // A null or blank link list creates nothing.
            if (elements == null || elements.Trim().Equals("")) return null;
            csiProfilo p = new csiProfilo(component);
            // The data row must exist before setDefault and the setters, since every value is kept
            // in it. addNewObject comes last, once the profile is filled in.
            p.createDataRow();
            p.setDefault();
            // An empty name takes the next free name with prefix "P", and the description is built
            // from the final name, e.g. "Profilo P3".
            p.Nome = nome.Equals("") ? component.getNextName(p.csiType(), "P") : nome;
            p.Tipo = tipo;
            p.setElements(elements);
            p.Descrizione = "Profilo " + p.Nome;
            component.addNewObject(p);
            return p;
        }

        // A profile's drawing scales and its reference level.
        [Description("Scala delle distanze"), Category("B) Disegno")]
        public double ScalaDistanze { get { return getVarD("ScalaDistanze"); } set { setVar("ScalaDistanze", value); } }
        /// <summary>
        /// Kept apart from ScalaDistanze, so lengths and heights along the profile take separate
        /// scales.
        /// </summary>
        [Description("Scala delle quote"), Category("B) Disegno")]
        public double ScalaQuote { get { return getVarD("ScalaQuote"); } set { setVar("ScalaQuote", value); } }
        /// <summary>
        /// Reference level in metres, per its description.
        /// </summary>
        [Description("Quota fondamentale [m]"), Category("B) Disegno")]
        public double Fondamentale { get { return getVarD("Fondamentale"); } set { setVar("Fondamentale", value); } }
    }
}
