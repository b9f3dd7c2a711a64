// The kind of element a style draws in a view ("pianta" or "schema"): a line, a filled area or a block.
namespace selbeZa
{
    public partial class csiStile
    {
        [System.ComponentModel.CategoryAttribute(catPianta)]
        public csiColor ColoreBordoPianta { get { return colore("ColoreBordoPianta"); } set { setVar("ColoreBordoPianta", value.ToString()); } }

        /// <summary>"lineare" for a Linea, "areale" for a Traccia, "puntuale" for a Blocco, from the view's VistaPianta/VistaSchema.</summary>
        public string getTipoElemento(string vista)
        {
            string v = getVarS(vista.Equals("schema") ? "VistaSchema" : "VistaPianta");
            if (v.Equals("Linea")) return "lineare";
            if (v.Equals("Traccia")) return "areale";
            if (v.Equals("Blocco")) return "puntuale";
            return "";
        }
    }
}
