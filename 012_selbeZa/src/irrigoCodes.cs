// Command, request, view-mode and icon codes of the irrigation objects (areas, sprinklers, plants, network design).
namespace selbeZa
{
    public static class csiCommandNames
    {
        // "Aggiorna" is the recalculation the property grid sends (ExecuteAction 99).
        public const int cmdAggiorna = (int)CMD.ONRECALC;
        // The CAD view's publish command; with cmd_cad 4 it asks for a point and answers with the command's action.
        public const int cmdZoomFinestra = 3;
    }

    public enum eObjAction
    {
        // "Esplora dati" of the network design objects (the water-supply one uses the number itself).
        eoaView = csiActionCommand.cmd_SHOW_DATA_EXPLORER
    }

    public static class csiRequestMng
    {
        // The CAD view's answer to "Crea condotte erogatrici": param3 holds the picked point "x;y".
        public const int req_csiCreateVirtualLoop = 7120;
    }

    public static class csiCurrentStatus
    {
        // The table (data-list) view, as the command's mode names it.
        public const int env_datatable = (int)csiActionCommand.hmode.omDataListView;
    }

    public enum csiIconsObj
    {
        icoIrrigatore = 7121,
        icoAreaIrrigua = 7122
    }

    public enum csiIconsCommands
    {
        icoPrintAll = 7123
    }

    public static class csiResources
    {
        public const int ICON_impiantoirriguo = 7124;
        public const int ACTION_disegna_alt = (int)objectIcon.iDisegna;
        public const int ACTION_analizza = (int)objectIcon.iCalcola;
    }

    /// <summary>What the new-plant wizard edits: the plant's model.</summary>
    public class csiWizardDataImpianto
    {
        public csiComponent component;

        public csiWizardDataImpianto(csiComponent component)
        {
            this.component = component;
        }
    }
}
