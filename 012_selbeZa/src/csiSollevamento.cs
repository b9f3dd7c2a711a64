// The point devices of a drainage network: pumping stations (type 173) and overflow weirs (type 174).
namespace selbeZa
{
    /// <summary>
    /// Pumping-station node of the drainage network; only its name and type id are defined here,
    /// and everything else comes from csiElement.
    /// </summary>
    public class csiSollevamento : csiElement
    {
        public csiSollevamento(csiComponent component) : base(component, 0) { }

        public csiSollevamento(csiComponent component, int index, bool bInit) : base(component, index) { }

        public override string objectName() { return "Sollevamento"; }

        public override int csiType() { return 173; }
    }

    /// <summary>
    /// Overflow-weir node with the same structure as the pumping station; it differs only in object
    /// name and type id 174.
    /// </summary>
    public class csiScaricatore : csiElement
    {
        public csiScaricatore(csiComponent component) : base(component, 0) { }

        public csiScaricatore(csiComponent component, int index, bool bInit) : base(component, index) { }

        public override string objectName() { return "Scaricatore"; }

        public override int csiType() { return 174; }
    }
}
