// Polyline progressive of a facility part's outline (ICsiPolyline.getProg for floors).
namespace selbeZa
{
    public partial class csiFacilityPart
    {
        public double getProg(int v, bool b3D)
        {
            return geometry.getProg(loadCoords(0), v, b3D);
        }
    }
}
