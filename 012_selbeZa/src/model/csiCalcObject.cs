// A stand-alone calculation object.
namespace selbeZa
{
    public partial class csiCalcObject : csiObject
    {
        /// <summary>
        /// Index 0 makes a template, as the component's getObject does when the object has no row
        /// yet.
        /// </summary>
        public csiCalcObject(csiComponent component) : base(component, 0) { }

        public csiCalcObject(csiComponent component, int index) : base(component, index) { }

        public string Nome
        {
            get { return getVarS("Nome"); }
            set { setVar("Nome", value); }
        }

        public string Tipologia
        {
            get { return getVarS("Tipologia"); }
            set { setVar("Tipologia", value); }
        }

        /// <summary>
        /// Looks up the typology named by Tipologia in this model only (false skips the typologies
        /// archive), so the result is null when the model has no typology of that name.
        /// </summary>
        public virtual csiTipologia getTipologia()
        {
            return component.getTipologia(Tipologia, false);
        }
    }
}
