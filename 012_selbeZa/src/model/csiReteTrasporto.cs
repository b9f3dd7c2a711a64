// A transport network (sewer, road, ...) with its type and automatic length/slope options.
namespace selbeZa
{
    public partial class csiReteTrasporto : csiObject
    {
        public csiReteTrasporto(csiComponent component) : base(component, 0) { }

        public csiReteTrasporto(csiComponent component, int index) : base(component, index) { }

        public static string[] _ListofTipo = new string[0];

        public string Nome
        {
            get { return getVarS("Nome"); }
            set { setVar("Nome", value); }
        }

        public string Tipo
        {
            get { return getVarS("Tipo"); }
            set { setVar("Tipo", value); }
        }

        public string Comune
        {
            get { return getVarS("Comune"); }
            set { setVar("Comune", value); }
        }

        public bool LungCalcAutom
        {
            get { return getVarB("LungCalcAutom"); }
            set { setVar("LungCalcAutom", value); }
        }

        public bool PendCalcAutom
        {
            get { return getVarB("PendCalcAutom"); }
            set { setVar("PendCalcAutom", value); }
        }

        public virtual bool isEnabledViewMode(string name, csiDrawMode mode) { return true; }
        public virtual int getBIMManagerType() { return 0; }
        public virtual string[] getConfigurationElementsForModify() { return new string[0]; }
    }
}
