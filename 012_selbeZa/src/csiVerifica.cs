// The outcome of an element's check: a status text and whether it passed; the hydraulic check adds the velocity and its limit.
namespace selbeZa
{
    public class csiVerifica
    {
        public string status = "";
        public bool bResult = true;

        public csiVerifica() { }

        public csiVerifica(string status, bool bResult)
        {
            this.status = status;
            this.bResult = bResult;
        }
    }

    public class csiVerificaIdraulica : csiVerifica
    {
        public double V;
        public double Vmax;
    }

    public class csiVerificaStatica : csiVerifica { }
}
