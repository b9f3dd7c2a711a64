// The check an element reports (none unless the element type has one).
namespace selbeZa
{
    public partial class csiElement
    {
        public virtual csiVerifica getVerifica(int mode) { return null; }
    }
}
