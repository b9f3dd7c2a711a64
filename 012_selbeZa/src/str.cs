// Names shared by the drawings of the structural objects: sub-layers and pen styles.
namespace selbeZa
{
    public static class str
    {
        public const string Level_AstaStruttura = "Aste";
        public const string penStyle_continuous = "";
    }
}
