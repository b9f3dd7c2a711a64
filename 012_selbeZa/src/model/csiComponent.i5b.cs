// The model's title and the type ids of the drainage network's data objects (issue 5, round 2).
namespace selbeZa
{
    public partial class csiComponent
    {
        /// <summary>The model's title, kept on its main object ("" without one).</summary>
        public string Title
        {
            get { csiObject m = getMainObject(); return m == null ? "" : m.getVarS("Title"); }
            set { csiObject m = getMainObject(); if (m != null) m.setVar("Title", value); }
        }

        public static class csiDataType
        {
            public const int pioggia = (int)objectType.tRDPioggia;
        }
    }
}
