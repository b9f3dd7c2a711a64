// Codes of the commands the CAD handler (edsCommandManager.handleCommand) answers. action.cmd takes the first group,
// action.cmd_cad (under CAD_PUBLISHOBJECT) the second; the codes the model sends (selbeZa csiActionCommand, region
// "Vista grafica") keep their values.
namespace lorveTro
{
    public enum CommandID
    {
        CREATE_SURFACE = 1,
        QUERY_ZSURFACE = 2,
        CAD_PUBLISHOBJECT = 3,
        FILE_OPENASINCAD2D = 8,
        RUN_COMMAND = 9,
        CREATE_OBJECT_LINE = 20,
        CREATE_OBJECT_POLYLINE,
        CREATE_OBJECT_POINT,
        CREATE_OBJECT_RECTANGLE,
        CREATE_OBJECT_MULTILINE,
        CREATE_OBJECT_AREA,
        CREATE_OBJECT_BLOCK,
        CREATE_OBJECT_CIRCLE,
        CREATE_OBJECT_MESH_BY_BOUNDARY,
        CREATE_OBJECT_MESH_BY_POINTS,
        CREATE_OBJECT_MESH_BY_POLYLINES,
        CREATE_OBJECT_MESH_BY_POINTS_LAYER,
        CREATE_OBJECT_SECTION,
        UPDATE_OBJECT_SECTION,
        GET_LAYER_NAMES,
        GET_DIMENSION,
        QUERY_EXISTSSURFACE,
        REMOVE_SURFACE,
        CALC_VOLUME,

        QUERY_CMD_CAD_SELECTPOINT = 4,
        QUERY_CMD_CAD_SELECTRECTANGLE = 5,
        CMD_CAD_LOCALIZEELEMENT = 6,
        CMD_CAD_REDRAWOBJECT = 7,
        CMD_CAD_HIGHTLIGHTELEMENT = 100,
        CMD_CAD_SELECTOBJECTLINE,
        CMD_CAD_SELECTOBJECTPOINT,
        CMD_CAD_SELECTPOLYLINE,
        CMD_CAD_SELECTPOLYLINEEX,
        CMD_CAD_SELECTLINKOBJECT,
        CMD_CAD_SELECTALLLINKOBJECTFROTOATTRIBUTE,
        CMD_CAD_SELECTOBJECTAREAFROTOATTRIBUTE,
        CMD_CAD_SELECTLINKOBJECTEX,
        CMD_CAD_SELECTPOLYLINELINKOBJECTEX,
        CMD_CAD_SELECTOBJECT,
        CMD_CAD_ACTIVE_MOVE_GRIPPOINTS,
        CMD_CAD_SELECTPOINT,
        CMD_CAD_SELECTRECTANGLE,
        CMD_CAD_CREATELINE,
        CMD_CAD_SELECTRELATIVEPOINT,
        CMD_CAD_SELECTSHIFTFROMPOINT,
        CMD_CAD_SELECT_INSERTPOINT,
        CMD_CAD_INSERTCURRENTBLOCK
    }

    /// <summary>Draw modes of a CAD view (csiDrawMode codes).</summary>
    public enum drawMode { MODE2D = selbeZa.csiDrawMode.WorldCAD, MODE3D = selbeZa.csiDrawMode.View3D }

    /// <summary>Where changeOrder moves a figure: on top of the others, or under them.</summary>
    public enum changeOrderType { BRING_TO_FRONT = 0, SEND_TO_BACK = 1 }
}

namespace lorveTro
{
    /// <summary>Positions in the coordinates a pick gives back: a point (x, y, z), a rectangle (x1, y1, x2, y2).</summary>
    public enum CADPointValue { x = 0, y = 1, z = 2 }
    public enum CADRectValue { x1 = 0, y1 = 1, x2 = 2, y2 = 3 }

    /// <summary>Types of view (IEdsView.getTypeView): the CAD drawing view is 1.</summary>
    public enum TypeViewCAD { view1Draw = 1 }
}
