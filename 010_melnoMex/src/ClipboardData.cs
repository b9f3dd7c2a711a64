// One copied element of the melnoMex clipboard (edsClipboard): its type and ID; paste reads the element from the
// source model as it is then.
namespace melnoMex
{
    public class ClipboardData
    {
        public int ot_type;
        public int ID;

        public ClipboardData(int ot_type, int ID)
        {
            this.ot_type = ot_type;
            this.ID = ID;
        }
    }
}
