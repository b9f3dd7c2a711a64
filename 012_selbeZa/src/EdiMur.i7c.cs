// The analyses and checks a masonry load combination (csiCombinazioneEdiMur) offers: the same lists as the embedded wall's, whose combination it copies.
namespace selbeZa
{
    public static partial class EdiMur
    {
        public static string[] _ListofAnalisi = Paratia._ListofAnalisi;
        public static string[] _ListofVerifica = Paratia._ListofVerifica;
    }
}
