// A transport network (sewer, road, ...) with its type and automatic length/slope options.
using System.Collections.Generic;

namespace selbeZa
{
    public partial class csiReteTrasporto : csiObject
    {
        public csiReteTrasporto(csiComponent component) : base(component, 0) { }

        public csiReteTrasporto(csiComponent component, int index) : base(component, index) { }

        public static string[] _ListofTipo = new string[0];

        public string Nome
        {
            get { return getVarS("Nome"); }
            set { setVar("Nome", value); }
        }

        public string Tipo
        {
            get { return getVarS("Tipo"); }
            set { setVar("Tipo", value); }
        }

        public string Comune
        {
            get { return getVarS("Comune"); }
            set { setVar("Comune", value); }
        }

        public bool LungCalcAutom
        {
            get { return getVarB("LungCalcAutom"); }
            set { setVar("LungCalcAutom", value); }
        }

        public bool PendCalcAutom
        {
            get { return getVarB("PendCalcAutom"); }
            set { setVar("PendCalcAutom", value); }
        }

        /// <summary>
        /// A transport network is drawn ("Disegna": its CAD view) and, when the model may be placed on the map (the GIS
        /// function and a georeferenced territory), shown on the map ("Mappa": its map view).
        /// </summary>
        public override Dictionary<string, csiActionCommand> getCommands()
        {
            Dictionary<string, csiActionCommand> commands = base.getCommands();
            csiActionCommand cmd = new csiActionCommand(component, this);
            cmd.cmd = (int)csiCommandType.cmGraphDraw; cmd.ot_type = csiType(); cmd.objID = ID; cmd.icon = (int)objectIcon.iDisegna; cmd.bDataEditView = true;
            cmd.title = "Disegna"; commands.Add(cmd.title, cmd);
            if (csiTaskManager.app.getFlagGIS(getExt()) && csiGeoreferenziazione.canGeoreference(component))
            {
                cmd = new csiActionCommand(component, this);
                cmd.cmd = csiActionCommand.cmd_SHOW_MAP; cmd.ot_type = csiType(); cmd.objID = ID; cmd.icon = 457; cmd.bDataEditView = true;
                cmd.title = "Mappa"; commands.Add(cmd.title, cmd);
            }
            return commands;
        }

        public virtual bool isEnabledViewMode(string name, csiDrawMode mode) { return true; }
        public virtual int getBIMManagerType() { return 0; }
        public virtual string[] getConfigurationElementsForModify() { return new string[0]; }

        // The territory (ground levels) a transport network lies on.
        public csiTerritorio territorio { get { return component.getTerritorio() as csiTerritorio; } }

        // The label of the view mode a network is drawn in.
        // viewmode is 1-based; 0 or out of range gives the first mode, no modes give "".
        public virtual string getViewModeLabel(csiDrawMode mode)
        {
            List<string> modes = getViewMode(mode.drawmode);
            if (modes == null || modes.Count == 0) return "";
            return mode.viewmode > 0 && mode.viewmode <= modes.Count ? modes[mode.viewmode - 1] : modes[0];
        }
    }
}
