// Command, action, mode and icon codes, and small constant tables, used by objects and the command manager.

namespace selbeZa
{
    /// <summary>
    /// Base codes that other enums alias: c, act, csiCloseCommand and csiReaction set members from
    /// these, so changing a value here changes the codes those enums carry.
    /// </summary>
    public enum cmdType
    {
        cmd_showlist = 1,
        cmd_profile = 5,
        cmd_modifica = 6,
        cmd_chartdata = 12,
        cmd_cad_draw = 15,
        cmd_extended = 17,
        cmd_dialog_form = 26,
        /// <summary>
        /// The vertex and CAD codes 2101 to 2107 sit above the small codes (at most 26) and just
        /// below cmdMode.ID.gisPlace (2108), so no value in this enum repeats.
        /// </summary>
        cmd_vertex_add = 2101,
        cmd_vertex_invert = 2102,
        cmd_vertex_show = 2103,
        cmd_reset = 2104,
        cmd_lnkUpdate = 2105,
        cmd_cad_edtpol = 2106,
        cmd_cad_partition = 2107
    }

    public static class cmdMode
    {
        /// <summary>
        /// Mode ids share numbers with cmdType: dataList 1, dialogProperty 6, chart 12, select 15
        /// and run 17; newObject 8 is the value csiCloseCommand.cmdInsert and commands.csiCMD.add
        /// take.
        /// </summary>
        public enum ID
        {
            dataList = 1,
            dialogProperty = 6,
            newObject = 8,
            chart = 12,
            select = 15,
            run = 17,
            gisPlace = 2108
        }
    }

    public enum csiCommandType
    {
        cmDataList = 1,
        cmGraphDraw = 5,
        cmDataProp = 6,
        cmPlayer = 69,
        cmOpenOutFile = 95
    }

    /// <summary>
    /// ACT_GOTOPROPERTY, ACT_GRAPH and ACT_REFRESH equal cmd_modifica, cmd_chartdata and
    /// cmd_extended by number, so the same int can be read as either enum.
    /// </summary>
    public enum csiAction
    {
        ACT_VIEW = 1,
        ACT_GOTOPROPERTY = 6,
        ACT_GRAPH = 12,
        ACT_REFRESH = 17
    }

    /// <summary>
    /// cmResult 99 is also CMD.ONRECALC and eCommandBarCode.CB_RECALC, and
    /// menuCommand.PROPERTY_CHANGED takes its value from it.
    /// </summary>
    public enum reservedCommands
    {
        cmGridView = 1,
        cmResult = 99
    }

    public enum CMD
    {
        ONRECALC = 99
    }

    public static class eCommandBarCode
    {
        public const int CB_SWITCH_OBJECT = 6;
        public const int CB_EDIT_OBJECT = 8;
        public const int CB_RECALC = 99;
    }

    /// <summary>
    /// cmdMODE_VIEW 0 is the value actionFunction.canDataListView carries.
    /// </summary>
    public static class csiTask
    {
        public const int cmdMODE_VIEW = 0;
    }

    public static class csiConst
    {
        public const int wmDefault = 0;
    }

    public enum csiUpdateLevel
    {
        objectLevelModel = 0
    }

    public enum enumTemplateBlock
    {
        stampaTabulati = 1
    }

    public enum sezType
    {
        srOpenChannel = 2
    }

    public enum csiApps
    {
        APP_HECRAS = 110
    }

    public static class csiPathFile
    {
        public const int ckFileNameWithoutExt = 2;
        public const int ckDir = 3;
    }

    public static class FileComuni
    {
        public enum CSV
        {
            NOME_COMUNE = 0,
            NUM_CAMPI = 9
        }
    }

    /// <summary>
    /// Variable names written as the strings the getVar and setVar calls take; "Nome" is also the
    /// key csiAreaColante.add passes to getObject.
    /// </summary>
    public static class csiVarName
    {
        public const string ID = "ID";
        public const string Nome = "Nome";
        public const string Stile = "Stile";
        public const string Tipologia = "Tipologia";
        public const string Piano = "Piano";
        public const string X = "X";
        public const string Y = "Y";
        public const string Z = "Z";
        public const string rotZ = "rotZ";
    }

    public static class lists
    {
        public static string[] _ListofTipoAllineamentoLinea = { "centro", "sinistra", "destra" };
    }

    /// <summary>
    /// Icon codes from 7101 run on without repeats through objectIcon, eIcons.LINE, CFG_ICONID,
    /// eResourceIcon and ImgEnum up to 7118; 7101 to 7104 also appear as object type ids in enum c,
    /// a separate set of meanings.
    /// </summary>
    public enum objectIcon
    {
        iExportaFile = 2,
        iProprieta = 14,
        iDistribRete = 177,
        iGrafico = 250,
        iCalcola = 347,
        iView3D = 413,
        iDisegna = 1058,
        iImportaFile = 1193,
        iConfigurazione = 7101,
        iSchemeQuote = 7102,
        iQ = 7103
    }

    public enum eIcons
    {
        TABLE = 320,
        LINE = 7104
    }

    public enum CFG_ICONID
    {
        CATEGORIA = 7105,
        COUNTRY = 7106,
        ZOOM = 7107
    }

    public enum eResourceIcon
    {
        ICON_PLINTO = 7108,
        ICON_DESIGN = 7109,
        ICON_DESIGN_OBJ = 7110,
        ICON_ARMATURE = 7111,
        ICON_CALCULATE_ACTION = 7112
    }

    public enum ImgEnum
    {
        note16 = 7113,
        select16 = 7114,
        copy16 = 7115,
        calendar = 7116,
        descr16 = 7117,
        preview16 = 7118
    }

    // Action number an object receives when one of its properties was edited (the property name comes as param3).
    public enum menuCommand
    {
        /// <summary>
        /// Since this is set from reservedCommands.cmResult, a property change arrives as action
        /// number 99, the same number as the recalc codes.
        /// </summary>
        PROPERTY_CHANGED = reservedCommands.cmResult
    }
}

namespace selbeZa
{
    /// <summary>The kind of data view an object's ACT_VIEW command is asked for (ac.mode).</summary>
    public enum deDataViewType { LIST }
}
