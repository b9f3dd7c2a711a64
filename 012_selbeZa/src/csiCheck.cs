// Result of an object's check (getCheck, canRemove, CheckAction): outcome, message and whether to ask the user.
namespace selbeZa
{
    public class csiCheck
    {
        public bool bResult;
        public bool bQuery;
        public string status = "";

        public static csiCheck getTrue()
        {
            return new csiCheck { bResult = true };
        }

        public static csiCheck getFalse(string msg)
        {
            return new csiCheck { bResult = false, status = msg };
        }
    }
}
