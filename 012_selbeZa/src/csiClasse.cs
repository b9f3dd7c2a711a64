// Object type ids named by kind of object, as the import/export jobs look them up.
namespace selbeZa
{
    public static class csiClasse
    {
        public const int anagrafica = 100;
        public const int puntoTopografico = 523;
        public const int condotta = 124;
        public const int pozzetto = csiPozzettoAcquedotto.OT_POZZETTOACQUEDOTTO;
        /// <summary>A sewer network's collectors and manholes.</summary>
        public const int collettore = 115;
        public const int pozzettoFogna = 116;
        public const int cliente = 641;
        public const int fatturaVendita = 306;
        public const int voceFatturaVendita = 308;
        /// <summary>The invoice lines (the same objects as voceFatturaVendita).</summary>
        public const int voceFatturaFornitore = voceFatturaVendita;
    }
}

namespace selbeZa
{
    /// <summary>Which coordinates an object's tooltip shows (X, Y, Z: all).</summary>
    public static class coordFlags
    {
        public const int x = 1, y = 2, z = 4, all = x | y | z;
    }

    /// <summary>Command codes sent by the import/export jobs.</summary>
    public static class cscCommands
    {
        /// <summary>Opens the SWMM program on the action's file.</summary>
        public const int cscCmdOpenSwmmExport = csiActionCommand.cmd_LAUNCH_SWMM;
    }
}
