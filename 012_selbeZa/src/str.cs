// Names shared by the drawings of the structural objects: sub-layers and pen styles.
namespace selbeZa
{
    public static class str
    {
        public const string Level_AstaStruttura = "Aste";
        /// <summary>The sub-layers of the structural objects' drawings.</summary>
        public static readonly string[] Levels = { Level_AstaStruttura };
        public const string penStyle_continuous = "";
    }
}
