// Type ids of the pressure network objects as the reach file names them (issue 5, round 2).
namespace selbeZa
{
    public partial class csiObject
    {
        public enum ot_type
        {
            OT_VERTICE = 154,
            OT_STILE = csiSchemaModel.csiStile,
            OT_RPNODO = 1101,
            OT_RPTRATTO = 1104,
            OT_PROFILO = objectType.tProfilo,
            OT_RPRETE = 5075
        }
    }
}
