// The print process of the command record, which names the print document's delegate.
namespace selbeZa
{
    public partial class csiActionCommand
    {
        public csiPrintDocument.printDocDelegate pd;

        public void PrintProcess(string title, csiPrintDocument.printDocDelegate pd, string filename, int mode)
        {
            csiActionCommand ac = make(component, sender, cmd_PRINT_PROCESS, title);
            ac.pd = pd;
            ac.filename = filename;
            ac.printmode = mode;
            ac.send();
        }
    }
}
