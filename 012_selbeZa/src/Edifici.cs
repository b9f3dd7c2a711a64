// Lists shared by the building objects: the kinds of openings in a wall or a room.
namespace edsLibrary.Edifici
{
    public static class Edifici
    {
        public static string[] _ListofTipoAperturaVerticale = { "Porta", "Finestra", "Portafinestra" };
    }
}
