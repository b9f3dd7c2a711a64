// A placed product: an element drawn from its typology.

namespace selbeZa
{
    public partial class csiProduct : csiElement
    {
        public csiProduct(csiComponent component) : base(component, 0) { }

        public csiProduct(csiComponent component, int index) : base(component, index) { }

        /// <summary>Draws a reference linked to this product; by default as a point of its own.</summary>
        public virtual void drawReference(csiDrawMode mode, csiObject reference)
        {
            csiRappresentazionePunto.draw2D(reference, mode);
        }

        // The element type and tags of a product row (the data explorer's table 210).
        public string TipoElemento { get { return getVarS("TipoElemento"); } set { setVar("TipoElemento", value); } }
        public string Tags { get { return getVarS("Tags"); } set { setVar("Tags", value); } }
    }
}
