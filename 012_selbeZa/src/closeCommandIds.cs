// Command codes of the pressure network's objects, by the kind of command and the CAD reaction it asks for.
namespace selbeZa
{
    public enum csiCloseCommand
    {
        cmdList = cmdType.cmd_showlist,
        cmdListView = cmdType.cmd_showlist,
        cmdProperty = cmdType.cmd_modifica,
        cmdInsert = cmdMode.ID.newObject,
        cmdChart = cmdType.cmd_chartdata,
        cmdAction = cmdType.cmd_extended,
        cmdChangeVertex = cmdType.cmd_vertex_add,
        cmdInvertVertex = cmdType.cmd_vertex_invert,
        cmdEditVertex = cmdType.cmd_vertex_show
    }

    public enum csiReaction
    {
        Update = cmdType.cmd_modifica,
        Locate = cmdType.cmd_cad_draw,
        EditPolyline = cmdType.cmd_cad_edtpol,
        Split = cmdType.cmd_cad_partition
    }
}
