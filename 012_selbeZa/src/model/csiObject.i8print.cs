// csiObject: the options an object sets on a report before it is written.
namespace selbeZa
{
    public partial class csiObject
    {
        public virtual void setPrintObjectOption(int mode, csiPrintDocument print) { }
    }
}
