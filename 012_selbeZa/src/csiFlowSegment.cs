// A segment of a plant network that carries a flow from an origin element to a destination element (links in Origine and Recapito).
namespace selbeZa
{
    public class csiFlowSegment : csiElement
    {
        public csiFlowSegment(csiComponent component) : base(component, 0) { }
        public csiFlowSegment(csiComponent component, int index) : base(component, index) { }

        public virtual ICsiElementoImpianto getOrigine()
        {
            return csiObjectLink.getCsiObject(component, getVarS("Origine")) as ICsiElementoImpianto;
        }

        public virtual ICsiElementoImpianto getRecapito()
        {
            return csiObjectLink.getCsiObject(component, getVarS("Recapito")) as ICsiElementoImpianto;
        }
    }
}
