// Lists shared by the building objects: the kinds of openings in a wall or a room, and the kinds of wall.
namespace edsLibrary.Edifici
{
    public static class Edifici
    {
        public static string[] _ListofTipoAperturaVerticale = { "Porta", "Finestra", "Portafinestra" };
        public static string[] _ListofTipoMuro = { "portante", "tamponamento", "divisorio" };
    }
}
