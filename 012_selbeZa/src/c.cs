// Object type ids of the building, slab and load objects as the slab files name them (the added ids from 7101), and the kind of a property's reference key (RefKey 2: "Object.Field").
namespace selbeZa
{
    public enum c
    {
        cmd_OpenTable = cmdType.cmd_showlist,
        cmd_Dialog = cmdType.cmd_modifica,
        _ot_Tipologia = csiDefine.OBJECT_TYPE.OT_TIPOLOGIA,
        _ot_CaricoElementare = 199,
        _ot_Story = csiType.Piani,
        _ot_CampoSolaio = 404,
        _ot_CalcAzioniVento = 3273,
        _ot_CalcAzioniSisma = 3275,
        _ot_Nodo = eOT.NUL_NO,
        _ot_Solaio = csiType.Solaio,
        _ot_CondizioneCarico = eTypeObj.OT_CONDIZIONECARICO,
        _ot_SezioneSolaioAcciaio = 7101,
        _ot_ProgettoSolaioAcciaio = 7102,
        _ot_SezioneVerificaSolaioAcciaioSLU = 7103,
        _ot_CalcAzioniNeve = 7104,
        prp_Nome = 2
    }
}
