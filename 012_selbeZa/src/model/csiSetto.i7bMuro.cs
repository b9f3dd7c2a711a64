// The wall a panel belongs to (same name and floor).
namespace selbeZa
{
    public partial class csiSetto
    {
        public csiMuro getMuro()
        {
            return component.getObject(401, "Nome", Muro, "Piano", Piano) as csiMuro;
        }
    }
}
