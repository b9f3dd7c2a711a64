// Object type ids and commands under the names the melnoMex forms use (typologies and their parameters, building parts).
namespace selbeZa
{
    public enum csiObjType
    {
        aTIPOLOGIA = csiDefine.OBJECT_TYPE.OT_TIPOLOGIA,
        aTIPO = 262,
        oOGGETTOTIPOLOGIA = 7250
    }

    public enum csiCmdType
    {
        AddOgg = csiActionCommand.cmd_NEW_OBJECT
    }

    public enum OGGETTI
    {
        PIANO = csiType.Piani,
        EDIFICIO = csiType.Edificio,
        LIVELLO = csiType.Livello,
        VANOSCALA = 544,
        SITO = 255,
        VERIFICA_EDI_N = csiOType.oCalcoloEdificio
    }
}
