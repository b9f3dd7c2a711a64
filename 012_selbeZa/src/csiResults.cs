// Categories of the result objects a network model lists by type id.
namespace selbeZa
{
    public static class csiResults
    {
        public enum csiInfoCat
        {
            serietemporale = 1015
        }
    }
}
