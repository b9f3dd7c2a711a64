// The drawing mode of a view list and the geometric object kinds read by type id.
namespace selbeZa {
    public enum viewModeType { Plan = csiDrawMode.WorldCAD }

    public enum csiGeoObjectType { ogProfilo = (int)objectType.tProfilo }
}
