// The territory (ground levels) a transport network lies on.
namespace selbeZa
{
    public partial class csiReteTrasporto
    {
        public csiTerritorio territorio { get { return component.getTerritorio() as csiTerritorio; } }
    }
}
