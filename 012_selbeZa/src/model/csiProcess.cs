// A process or activity with code, state and progress.
namespace selbeZa
{
    public partial class csiProcess : csiObject
    {
        public csiProcess(csiComponent component) : base(component, 0) { }

        public csiProcess(csiComponent component, int index) : base(component, index) { }

        /// <summary>
        /// Stato's getter passes the first entry, "Da iniziare", to getCheckString as its default
        /// value, so the order of this list matters.
        /// </summary>
        public static string[] _ListofStato = new string[] { "Da iniziare", "In corso", "Sospeso", "Concluso" };

        public string Codice
        {
            get { return getVarS("Codice"); }
            set { setVar("Codice", value); }
        }

        public string Descrizione
        {
            get { return getVarS("Descrizione"); }
            set { setVar("Descrizione", value); }
        }

        /// <summary>
        /// Avanzamento is read and written as a plain double under the key "Avanzamento"; no range
        /// is enforced here.
        /// </summary>
        public double Avanzamento
        {
            get { return getVarD("Avanzamento"); }
            set { setVar("Avanzamento", value); }
        }

        public string Stato
        {
            get { return getCheckString("Stato", _ListofStato[0]); }
            set { setVar("Stato", value); }
        }

        /// <summary>
        /// The base class reports activity type 0; a subclass overrides this to give its own type.
        /// </summary>
        public virtual int getActivityType() { return 0; }
    }
}
