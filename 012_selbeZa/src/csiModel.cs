// A model linked into this one (type 149): its kind, the file it is kept in beside this model, whether it is off.
using System.ComponentModel;

namespace selbeZa
{
    public class csiModel : csiObject
    {
        public csiModel(csiComponent component) : base(component, 0) { }

        public csiModel(csiComponent component, int index) : base(component, index) { }

        public override int csiType() { return (int)objectType.tEMImpFerNew; }

        [Description("Tipo di modello (Fognatura, Acquedotto, ...)")]
        public string Tipo { get { return getVarS("Tipo"); } set { setVar("Tipo", value); } }

        [Description("File del modello, relativo alla cartella di questo")]
        public string Riferimento { get { return getVarS("Riferimento"); } set { setVar("Riferimento", value); } }

        public bool Disabilitato { get { return getVarB("Disabilitato"); } set { setVar("Disabilitato", value); } }

        /// <summary>The open component of the linked model's file, or null.</summary>
        public csiComponent getComponent()
        {
            return csiTaskManager.getDomainByFilename(component.getActiveFileName(3) + Riferimento);
        }
    }
}
