/*
 * Declares delegate signatures for processes that return a list of csiObjectMsgLink, differing
 * only in their inputs.
 */
using System.Collections.Generic;

namespace selbeZa
{
    #region csiObject

    public delegate List<csiObjectMsgLink> executeProcess2DelegateI(int mode);
    public delegate List<csiObjectMsgLink> executeProcess2DelegateOI(csiObject csiObj, int mode);
    public delegate List<csiObjectMsgLink> executeProcess2DelegateS(string parameters);
    public delegate List<csiObjectMsgLink> executeProcess2DelegateRefresh(string objLink, IEdsCADView cadView);

    /// <summary>
    /// Unlike those above, this signature returns nothing, so callers get no link list back.
    /// </summary>
    public delegate void executeProcessDelegateSI(string parameters, int mode);

    #endregion
}
