// Object type ids under their several spellings; a spelling of an id already defined elsewhere refers to it.

namespace selbeZa
{
    /// <summary>
    /// Base ids that other spellings below refer to. Changing one here moves each alias that names
    /// it. For example, OGGETTI.PIANO and csiOType.oPiano both follow Piani (400).
    /// </summary>
    public static class csiType
    {
        public const int Piani = 400;
        public const int Edificio = 408;
        public const int Livello = 667;
        public const int _CondottaIdrica = 295;
        public const int Solaio = 7017;
        public const int Massetto = 7018;
        public const int Pozzetto = 7019;
        public const int Sifone = 7020;
        public const int Scossalina = 7021;
        public const int Colonna = 7022;
    }

    /// <summary>
    /// Irrigation ids. selbeZaType, ObjectTypes, csiConstants and objectType take several of their
    /// values from here. So csiPianoIrriguo (7004) is also selbeZaType.csiComizioIrriguo and
    /// ObjectTypes.Comizio.
    /// </summary>
    public static class csiType_Irrigo
    {
        public const int csiSimulazione = 177;
        public const int csiSimulRec = 178;
        public const int csiIrrigatore = 647;
        public const int csiAreaIrrigua = 7001;
        public const int csiSettoreIrriguo = 669;
        public const int csiPozzettoIrriguo = 7003;
        public const int csiPianoIrriguo = 7004;
        public const int csiImpiantoIrriguo = 7005;
        public const int csiImpiantoGas = 7006;
    }

    public enum selbeZaType
    {
        csiSettoreIrriguo = csiType_Irrigo.csiSettoreIrriguo,
        csiComizioIrriguo = csiType_Irrigo.csiPianoIrriguo,
        csiInfrastruttura = 7007,
        csiFunzione = 7008,
        csiManutenzioneRisorsa = 7009,
        csiDistrettoIrriguo = 7010,
        csiAttrezzatura = 7011,
        csiArea = 7012
    }

    /// <summary>
    /// Members named after constants or other enums get their values when compiled. Distretto goes
    /// through selbeZaType.csiDistrettoIrriguo to 7010 and is cast to int. Building_footprint takes
    /// the int constant csiConstants.CSI_TERRITORIO (113) directly, although that class is declared
    /// further down.
    /// </summary>
    public enum ObjectTypes
    {
        ot_View = 0,
        Building_footprint = csiConstants.CSI_TERRITORIO,
        PozzettoIrriguo = csiType_Irrigo.csiPozzettoIrriguo,
        CondottaIrrigua = csiType._CondottaIdrica,
        Distretto = (int)selbeZaType.csiDistrettoIrriguo,
        Comizio = (int)selbeZaType.csiComizioIrriguo,
        ot_Polyline = 7013,
        PresaIrrigua = 7014,
        Allineamento = 7016
    }

    public static class csiConstants
    {
        public const int CSI_TERRITORIO = 113;
        public const int CSI_IRRIGATORE = csiType_Irrigo.csiIrrigatore;
        public const int CSI_AREA_IRRIGUA = csiType_Irrigo.csiAreaIrrigua;
    }

    /// <summary>
    /// tRDSimul is csiType_Irrigo.csiSimulazione, 177, and the other members are literal ids.
    /// csiDefine reads tRDConfig, tRDTratto, tRDBacino and tProfilo from here, and CSI_OBJTYPE
    /// reads tProfilo.
    /// </summary>
    public enum objectType
    {
        tEMImpFerNew = 149,
        tRDConfig = 156,
        tRDSimul = csiType_Irrigo.csiSimulazione,
        tRDNodo = 1001,
        tRDTratto = 1002,
        tRDPioggia = 1003,
        tRDBacino = 1004,
        tProfilo = 5026,
        tRDRete = 5076,
        tStileEtichetta = 7023
    }

    public enum csiOT
    {
        PuntoTopografico = 523,
        SettoMurario = 3084,
        CalcCerchio = 7024
    }

    public enum eOT
    {
        UTI_FO = (int)csiDefine.OBJECT_TYPE.OT_TIPOLOGIA,
        NUL_NO = 3234,
        NUL_AS = 3235,
        NUL_GE = 3236,
        NUL_CA = 3247,
        NUL_CS = 7025
    }

    public enum csiOType
    {
        oCombinazioneCaricoGEO = 140,
        oPiano = csiType.Piani,
        oParatia = 651,
        oNTC18Sisma = 3114,
        oCombinazioneCaricoSTR = 7026,
        oParatiaSpalla = 7027,
        oCombinazioneEdiMur = 7028,
        oCalcoloEdificio = 7029
    }

    /// <summary>
    /// OT_TERRITORIO and OT_TERRENO repeat values held elsewhere (113 and 208). So one switch
    /// cannot have case labels for both csiConstants.CSI_TERRITORIO and eTypeObj.OT_TERRITORIO: C#
    /// rejects two case labels with the same value.
    /// </summary>
    public static class eTypeObj
    {
        public const int OT_TERRITORIO = csiConstants.CSI_TERRITORIO;
        public const int OT_FERROCA = 119;
        public const int OT_SONDAGGIO = 175;
        public const int OT_TERRENO = (int)csiDefine.OBJECT_TYPE.OT_TIPOLOGIA;
        public const int OT_PLINTO = 652;
        public const int OT_COMBINAZIONE = 653;
        public const int OT_PROGETTO_PLINTO = 7030;
        public const int OT_CONDIZIONECARICO = 7031;
    }

    /// <summary>
    /// OT_TIPOLOGIA (208) is the source for eOT.UTI_FO, eTypeObj.OT_TERRENO and
    /// csiObjType.aTIPOLOGIA. The OT_ constants below take objectType members through int casts.
    /// For example, OT_CONDOTTA is tRDTratto, 1002, which is a different id from
    /// enumObjType.OT_TRATTO (1104).
    /// </summary>
    public static class csiDefine
    {
        public enum OBJECT_TYPE
        {
            OT_TIPOLOGIA = 208,
            OT_RD_TRATTOSIMUL = 1006,
            OT_RD_BACINOSIMUL = 1007
        }

        public const int OT_CONFIGURAZIONE = (int)objectType.tRDConfig;
        public const int OT_CONDOTTA = (int)objectType.tRDTratto;
        public const int OT_BACINO = (int)objectType.tRDBacino;
        public const int OT_PROFILO = (int)objectType.tProfilo;
        public const int OT_RETEIRRIGUA = 5033;
        public const int OT_PROGETTORETEIRR = 7033;
    }

    /// <summary>
    /// L_PROFILE and csiDefine.OT_PROFILO both resolve to objectType.tProfilo, 5026, as does
    /// csiGeoObjectType.ogProfilo. A test against any one of them matches the same objects.
    /// </summary>
    public enum CSI_OBJTYPE
    {
        COMUNE = 108,
        CATEGORIA_TIPOLOGIA = 226,
        L_PROFILE = (int)objectType.tProfilo,
        CATEGORIA_ELENCO_PREZZI = 7034,
        CATEGORIA_TIPO = 7035,
        ELEMENTO_TEMA = 7036
    }

    public enum enumObjType
    {
        OT_NODO = 1101,
        OT_TRATTO = 1104
    }

    public static class liuc
    {
        public static class Cmp_IrrBase
        {
            public const int OT_IRRAPPARECCHIATURA = 7037;
            public const int OT_IRRPOMPA = 7038;
            public const int OT_IRRBLOCCO_ANCORAGGIO = 7039;
            public const int OT_IRRPEZZOSPECIALE = 7040;
        }
    }

    // Object type ids and commands under the names the melnoMex forms use (typologies and their parameters, building parts).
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

    /// <summary>
    /// PIANO, EDIFICIO and LIVELLO equal csiType's Piani (400), Edificio (408) and Livello (667).
    /// VERIFICA_EDI_N equals csiOType.oCalcoloEdificio (7029). So either spelling matches the same
    /// object type.
    /// </summary>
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
