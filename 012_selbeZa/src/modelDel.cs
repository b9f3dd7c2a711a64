/*
 * Declares delegate signatures that report success as bool: plain, mode, file and filter
 * processes, a DateTime-range simulation, a document loader, a double function and string-list
 * providers.
 */
using System;
using Newtonsoft.Json;

namespace selbeZa
{
    #region csiObject

    public delegate bool executeProcessDelegate();
    public delegate bool executeProcessDelegateI(int mode);
    public delegate bool executeProcessDelegateS(string filename);
    public delegate bool executeProcessDelegateIS(int mode, string parameters);
    public delegate bool executeProcessDelegateSS(string filename, string filter);

    public delegate bool simulateProcessDelegate(DateTime from, DateTime to);
    public delegate bool loadProcessDelegate(object doc);

    public delegate double funcD2D(double param);

    public delegate string[] getList();
    public delegate string[] getListS(string Nome);
    #endregion
}
