using System.Windows.Forms;
using selbeZa;

namespace melnoMex
{
    /// <summary>
    /// melnoMex's own copy of the check lorveTro's edsUtility makes before an object is removed (lorveTro uses melnoMex,
    /// so melnoMex cannot use lorveTro).
    /// </summary>
    public static partial class edsUtility
    {
        /// <summary>
        /// Tests whether the cancellation of an object will not cause consistency problems in the database
        /// </summary>
        public static bool canRemove(csiComponent component, csiObject delObj)
        {
            // A null object can never be removed.
            if (object.Equals(delObj, null)) return false;
            // The object's own check runs first, then the component's. A refusal with no question
            // blocks removal, while a question lets the user decide, and answering No stops.
            csiCheck check = delObj.canRemove();
            if (!check.bResult && !check.bQuery)
            {
                MessageBox.Show("Impossibile eliminare l'elemento: " + check.status);
                return false;
            }
            else if (!check.bResult && check.bQuery)
            {
                if (MessageBox.Show(check.status, delObj.objectName(), MessageBoxButtons.YesNo) == DialogResult.No)
                    return false;
            }

            check = component.canRemove(delObj);
            if (!check.bResult && !check.bQuery)
            {
                MessageBox.Show("Impossibile eliminare l'elemento: " + check.status);
                return false;
            }
            else if (!check.bResult && check.bQuery)
            {
                if (MessageBox.Show(check.status, delObj.objectName(), MessageBoxButtons.YesNo) == DialogResult.No)
                    return false;
            }

            return true;
        }
    }
}
