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
    }
}
