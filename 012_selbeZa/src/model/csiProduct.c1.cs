// The element type and tags of a product row (the data explorer's table 210).
namespace selbeZa
{
    public partial class csiProduct
    {
        public string TipoElemento { get { return getVarS("TipoElemento"); } set { setVar("TipoElemento", value); } }
        public string Tags { get { return getVarS("Tags"); } set { setVar("Tags", value); } }
    }
}
