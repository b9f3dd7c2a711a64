// Type ids of the drainage network's data objects (issue 5, round 2).
namespace selbeZa
{
    public partial class csiComponent
    {
        public static class csiDataType
        {
            public const int pioggia = (int)objectType.tRDPioggia;
        }
    }
}
