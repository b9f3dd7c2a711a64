// The parameters a base type lists ("Nome=Valore;Nome=Valore"), given to its variables as a typology's are.
namespace selbeZa
{
    public partial class csiTipo
    {
        public string Parametri { get { return getVarS("Parametri"); } set { setVar("Parametri", value); csiTipologia.setParametri(this, value); } }
    }
}
