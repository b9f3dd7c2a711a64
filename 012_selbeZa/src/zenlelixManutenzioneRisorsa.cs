/*
 * Records a maintenance entry made of a date, a resource and a note. Entries are created in code
 * through add or edited in the property grid. There, Risorsa is filled through find by picking a
 * csiAttrezzatura from a list editor and storing its link name. The data-list view shows the
 * three fields as columns. New entries start as copies of an object of the same type returned by
 * the component.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;

namespace selbeZa
{
    public class csiManutenzioneRisorsa : csiObject
    {
        public static string _Risorsa = "";

        /// <summary>
        /// Unlike the two-argument constructor, this one does not call init.
        /// </summary>
        public csiManutenzioneRisorsa(csiComponent component) : base(component, 0) { }

        // Costruttore
        public csiManutenzioneRisorsa(csiComponent component, int index) : base(component, index)
        {
            init();
        }
        public csiManutenzioneRisorsa(csiComponent component, int index, bool bInit) : base(component, index)
        {
            if (bInit) init();
        }

        public override void setDefault()
        {
            base.setDefault();
            // Values are copied from the component's object of the same type after the base
            // defaults have been applied.
            copyFrom(component.getObject(csiType()));
        }

        public override void init()
        {
            base.init();
        }

        // Nome modulo a cui appartiene l'Object
        public override string objectName()
        {
            return "ManutenzioneRisorsa";
        }
        public override string objectListName()
        {
            return "ManutenzioneRisorse";
        }

        // Tipologia dell'Object
        public override Int32 csiType()
        {
            return (int)selbeZaType.csiManutenzioneRisorsa;
        }

        // Icona associata all'Object
        public override Int32 getIcon(int mode)
        {
            return 1148;
        }

        // Valuta dove l'Object può essere inserito
        public override csiCheck getCheck(csiObject.checkMode mode)
        {
            return csiCheck.getTrue();
        }

        // Proprietà da non visualizzare nella finestra proprietà
        public override string[] getHideProperties()
        {
            // Hides nothing and does not merge in any hidden properties from the base class.
            List<string> list = new List<string> { };
            return list.ToArray();
        }

        public override string find(object sender, string varname, string value)
        {
            // Only the Risorsa field opens the selection list, limited to csiAttrezzatura
            // objects, and the choice is returned as its link name. Closing the list without a
            // choice returns an empty string rather than the current value. Any other field gets
            // its value back unchanged.
            if (varname.Equals("Risorsa"))
            {
                csiAttrezzatura obj = (csiAttrezzatura)csiActionCommand.SelectByListEditor(component,this, "Seleziona da lista", (int)selbeZaType.csiAttrezzatura, "", true, component, true);
                if (obj != null) return obj.getLinkName();
                return "";
            }
            return value;
        }

        public static csiManutenzioneRisorsa add(csiComponent component, DateTime data, string risorsa, string nota)
        {
            // The data row has to exist before setDefault and setVar write into it. The object is
            // handed to the component only after every field is set.
            csiManutenzioneRisorsa obj = new csiManutenzioneRisorsa(component, 0);
            obj.createDataRow();
            obj.setDefault();
            obj.Data = data;
            // Risorsa is stored exactly as passed, without the list lookup that find performs.
            obj.setVar("Risorsa", risorsa);
            obj.setVar("Nota", nota);
            component.addNewObject(obj);
            return obj;
        }

        // Comandi disponibili
        public override Dictionary<string, csiActionCommand> getCommands()
        {
            // When the base returns null an empty dictionary is used, and no commands of its own
            // are added.
            Dictionary<String, csiActionCommand> commands = base.getCommands();
            if (Object.Equals(commands, null))
                commands = new Dictionary<string, csiActionCommand>();
            
            return commands;
        }

        // Definisce alcuni parametri del comando
        public override csiActionCommand checkActionCommand(csiActionCommand ac)
        {
            if (ac.cmd == (int)reservedCommands.cmGridView)
            {
                if (ac.mode == (int)csiActionCommand.hmode.omDataListView)
                {
                    // Semicolon-separated column list for the data-list grid, naming the three
                    // properties below.
                    ac.columns = "Data;Risorsa;Nota";
                }
            }
            return ac;
        }

        [Description("Data")]
        [Category("A) Generale")]
        [Position(1,-1)]
        public DateTime Data
        {
            get
            {
                DateTime value = getVarDateTime("Data");
                return value;
            }
            set
            {
                setVar("Data", value);
            }
        }

        [Editor(typeof(edsFindObjectEditor), typeof(System.Drawing.Design.UITypeEditor))]
        [Description("Risorsa da movimentare")]
        [Category("A) Generale")]
        public string Risorsa
        {
            get
            {
                string value = getVarS("Risorsa");
                return value;
            }
            set
            {
                setVar("Risorsa", value);
            }
        }

        [Editor(typeof(edsTextEditor), typeof(System.Drawing.Design.UITypeEditor))]
        [Description("Nota")]
        [Category("A) Generale")]
        public string Nota
        {
            get
            {
                string value = getVarS("Nota");
                return value;
            }
            set
            {
                setVar("Nota", value);
            }
        }
    }
}
