// A plant (system of elements) with its selection group and calculation.
using System.Collections.Generic;

namespace selbeZa
{
    public partial class csiImpianto : csiObject
    {
        public csiImpianto(csiComponent component) : base(component, 0) { }

        public csiImpianto(csiComponent component, int index) : base(component, index) { }

        public const int CALCULATE_GRAPHANDUC = 1;

        public string Descrizione
        {
            get { return getVarS("Descrizione"); }
            set { setVar("Descrizione", value); }
        }

        /// <summary>
        /// The base plant reports nothing from either step, so a plant type without overrides runs
        /// both commands with empty results.
        /// </summary>
        public virtual List<csiObjectMsgLink> calculate(int mode) { return new List<csiObjectMsgLink>(); }
        public virtual List<csiObjectMsgLink> check(int mode) { return new List<csiObjectMsgLink>(); }
        public virtual bool isInsertChildren(int ot_type) { return true; }

        /// <summary>The plant's check and calculation, run as calculation processes ("Check", "Calcola").</summary>
        public override Dictionary<string, csiActionCommand> getCommands()
        {
            // Two commands are appended after the base ones, Check and then Calcola, numbered
            // Count+1 and Count+2 as the dictionary grows.
            Dictionary<string, csiActionCommand> commands = base.getCommands();
            foreach (string title in new string[] { "Check", "Calcola" })
            {
                csiActionCommand a = new csiActionCommand(component, this);
                a.bSend2obj = true;
                a.cmd = commands.Count + 1;
                a.ot_type = csiType();
                a.objID = ID;
                a.title = title;
                a.icon = title == "Check" ? 1135 : 1055;
                a.bDataEditView = true; a.bCADView = true;
                commands.Add(a.title, a);
            }
            return commands;
        }

        public override bool ExecuteAction(object sender, int action, int param1, int param2, string param3)
        {
            // The command list is rebuilt on each call to turn the action number back into its
            // title.
            string key = component.getCommandKey(getCommands(), action);
            if (key == "Check" || key == "Calcola")
            {
                csiActionCommand a = new csiActionCommand(component, sender);
                // The explicit delegate on check gives the conditional expression a type, so the
                // method group calculate converts to the same delegate; the process is built on
                // sender, not on this plant.
                a.CalculateProcess(key, key == "Check" ? new executeProcess2DelegateI(check) : calculate, csiActionCommand.CALCOLO);
                return true;
            }
            return base.ExecuteAction(sender, action, param1, param2, param3);
        }

        // The plant elements picked as a group for the floor's placement commands.
        public static List<csiObjectLink> gruppoSelezione = new List<csiObjectLink>();

        /// <summary>
        /// The list is static, so one selection group is shared by every plant; matching is an
        /// exact Equals on the link string, checked one entry at a time.
        /// </summary>
        public static bool InGruppoSelezione(csiComponent component, string link)
        {
            foreach (csiObjectLink l in gruppoSelezione)
                if (l.getLink().Equals(link)) return true;
            return false;
        }
    }
}
