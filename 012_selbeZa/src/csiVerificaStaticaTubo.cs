// A static check of a sewer pipe (type 3124), placed at a vertex of a collector by its link; the sewer network's
// "Verifiche statiche" prepares one per collector.
namespace selbeZa
{
    public class csiVerificaStaticaTubo : csiObject
    {
        public csiVerificaStaticaTubo(csiComponent component) : base(component, 0) { }

        public csiVerificaStaticaTubo(csiComponent component, int index) : base(component, index) { }

        public override string objectName() { return "VerificaStaticaTubo"; }

        public override int csiType() { return 3124; }

        public string Nome { get { return getVarS("Nome"); } set { setVar("Nome", value); } }

        /// <summary>Cover over the pipe crown (m) at the checked vertex.</summary>
        public double Ricoprimento { get { return getVarD("Ricoprimento"); } set { setVar("Ricoprimento", value); } }

        /// <summary>"soddisfatta" when the check passes.</summary>
        public string Verifica { get { return getVarS("Verifica"); } set { setVar("Verifica", value); } }
    }
}
