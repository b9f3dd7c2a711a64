using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing.Design;
using System.Windows.Forms.Design;
using System.Windows.Forms;

namespace selbeZa {
    public class csiBIMManager : csiObject {
        /// <summary>
        /// The component-only constructor skips init(), while the index overload below calls it, so
        /// use the two-argument form when the object must be initialised.
        /// </summary>
        public csiBIMManager(csiComponent component) : base(component, 0) {
        }

        public csiBIMManager(csiComponent component, int index)
            : base(component, index)
        {
            init();
        }
        public override void setDefault() {
            base.setDefault();
        }

        public override void init() {
            base.init();
        }

        public override string objectName() {
            return "BIMManager";
        }
        public override int csiType() { return 299; }

        public override int getIcon(int mode)
        {
            return 1290;
        }
        public override bool isSingle()
        {
            return true;
        }

        public override Dictionary<string, csiActionCommand> getCommands()
        {
            // Titles are the dictionary keys, and ExecuteAction matches on their text, so renaming
            // a title changes which branch runs; a repeated title would make Dictionary.Add throw.
            Dictionary<string, csiActionCommand> coll = new Dictionary<string,csiActionCommand>();
            csiActionCommand cmd = null;
            // The first four commands are numbered from coll.Count + 1, giving 1 to 4 in insertion
            // order, and are addressed back to this object (bSend2obj, ot_type 299, objID = ID);
            // adding a command above them renumbers the ones below.
            cmd = new csiActionCommand(component, this); cmd.cmd = coll.Count + 1; cmd.bSend2obj = true; cmd.ot_type = csiType(); cmd.objID = ID; cmd.title = "Importa modello Ifc"; cmd.icon = 1291; cmd.bDataEditView = true; coll.Add(cmd.title, cmd);
            cmd = new csiActionCommand(component, this); cmd.cmd = coll.Count + 1; cmd.bSend2obj = true; cmd.ot_type = csiType(); cmd.objID = ID; cmd.title = "Crea tipologie da formato Ifc"; cmd.icon = 1291; cmd.bDataEditView = true; coll.Add(cmd.title, cmd);
            cmd = new csiActionCommand(component, this); cmd.cmd = coll.Count + 1; cmd.bSend2obj = true; cmd.ot_type = csiType(); cmd.objID = ID; cmd.title = "Esplora modello Ifc"; cmd.icon = 1291; cmd.bDataEditView = true; coll.Add(cmd.title, cmd);
            cmd = new csiActionCommand(component, this); cmd.cmd = coll.Count + 1; cmd.bSend2obj = true; cmd.ot_type = csiType(); cmd.objID = ID; cmd.title = "Esporta modello Ifc"; cmd.icon = 1291; cmd.bDataEditView = true; coll.Add(cmd.title, cmd);
            // The LandXML entries use the fixed number 6 and target object 1 of types 298 and 297
            // instead of this object; unlike the IFC entries they leave bSend2obj unset.
            cmd = new csiActionCommand(component, this); cmd.cmd = 6; cmd.ot_type = 298; cmd.objID = 1; cmd.title = "Importa modello LandXML"; cmd.icon = 1292; cmd.bDataEditView = true; coll.Add(cmd.title, cmd);
            cmd = new csiActionCommand(component, this); cmd.cmd = 6; cmd.ot_type = 297; cmd.objID = 1; cmd.title = "Esporta modello LandXML"; cmd.icon = 1292; cmd.bDataEditView = true; coll.Add(cmd.title, cmd);
            return coll;
        }
        public override bool ExecuteAction(object sender, int action, int param1, int param2, string param3)
        {
            // The key is looked up before the action-99 test, so getCommands is rebuilt on every
            // call, 99 included.
            string key = component.getCommandKey(getCommands(), action);            
            if (action == 99) {
                return true;
            }
            else if (key.StartsWith("Esplora")) {
                csiActionCommand.LaunchIfcService(component, this, "explore");
                return true;
            } else if (key.Contains("tipologie")) {
                csiActionCommand.LaunchIfcService(component, this, "maketype");
                return true;
            }
            else return base.ExecuteAction(sender, action, param1, param2, param3);
        }
        // proprietà
        [DisplayName("Ambiente BIM"), Description("Attiva/Disattiva le funzioni BIM in tutti gli elementi"), Category("A) Generale")]
        [TypeConverter(typeof(edsBooleanConverter))]
        public bool AmbienteBIM
        {
            // Stored under the variable name "AmbienteBIM"; edsBooleanConverter sets how the grid
            // shows the flag.
            get { return getVarB("AmbienteBIM"); }
            set { setVar("AmbienteBIM", value); }
        }
    }

    /// <summary>
    /// Single-instance export object of type 297, the type that the BIM manager's "Esporta modello
    /// LandXML" entry targets.
    /// </summary>
    public class csiExportLandXML : csiObject {
        public const string catGenerale = "A) Generale";
        public const string catElementi = "E) Elementi da esportare";

        public csiExportLandXML(csiComponent component) : base(component, 0) {
        }

        public csiExportLandXML(csiComponent component, int index)
            : base(component, index)
        {
            init();
        }
        /// <summary>
        /// bInit lets a caller build the object without running init(); the index-only overload
        /// always initialises and the component-only overload never does.
        /// </summary>
        public csiExportLandXML(csiComponent component, int index, bool bInit)
            : base(component, index)
        {
            if (bInit) init();
        }

        public override void setDefault() {
            base.setDefault();
        }

        public override void init() {
            base.init();
        }

        public override string objectName() {
            return "ExportLandXML";
        }

        public override int csiType() {
            return 297;
        }

        public override int getIcon(int mode)
        {
            return 1291;
        }
        public override bool isSingle()
        {
            return true;
        }

        public override Dictionary<string, csiActionCommand> getCommands()
        {
            Dictionary<string, csiActionCommand> coll = new Dictionary<string, csiActionCommand>();
            csiActionCommand cmd = null;
            // The only command gets number 1 and the title "Esporta", which ExecuteAction matches
            // by substring.
            cmd = new csiActionCommand(component, this); cmd.cmd = coll.Count + 1; cmd.bSend2obj = true; cmd.ot_type = csiType(); cmd.objID = ID; cmd.title = "Esporta"; cmd.icon = 1292; cmd.bDataEditView = true; coll.Add(cmd.title, cmd);
            return coll;
        }
        public override bool ExecuteAction(object sender, int action, int param1, int param2, string param3)
        {
            string key = component.getCommandKey(getCommands(), action);
            if (action == 99)
            {
                return true;
            }
            else if (key.Contains("Esporta"))
            {
                // If no file name is chosen nothing runs, but the action still reports as handled.
                if (Filename != "")
                {
                    // ExecuteProcess receives component.export2LandXML as the work delegate,
                    // together with the progress title and the chosen path.
                    csiActionCommand.ExecuteProcess(component, this, "Esportazione modello in LandXML", new executeProcessDelegateS(component.export2LandXML), Filename);
                }
                return true;
            }
            else return base.ExecuteAction(sender, action, param1, param2, param3);
        }
        // proprietà
        [Editor(typeof(edsReferenceFileNameEditor), typeof(System.Drawing.Design.UITypeEditor)),
         DisplayName("Seleziona file"), Description("File da esportare"), Category(catGenerale)]
        public string Filename
        {
            get { return getVarS("Filename"); }
            set { setVar("Filename", value); }
        }
        [TypeConverter(typeof(edsBooleanConverter))]
        [DisplayName("Punti")]
        [Description("Include i punti topografici")]
        [Category(catElementi)]
        public bool punti
        {
            // Stored under the lower-case variable name "punti"; the grid shows it as "Punti" in
            // the elements category.
            get { return getVarB("punti"); }
            set { setVar("punti", value); }
        }
    }
}
