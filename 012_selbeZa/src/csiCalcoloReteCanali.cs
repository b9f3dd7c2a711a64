// The settings of a channel-network calculation (type 3133): method, resistance formula, precision, verification limits and
// the state of the last run, as csiDefNet.calculate reads and writes them; loadExternalData presets them from a key=value file.
using System;
using System.Collections.Generic;
using System.ComponentModel;

namespace selbeZa
{
    public class csiCalcoloReteCanali : csiObject
    {
        public static string[] _ListofMetodo = DefNet._ListofMetodo;
        public static string[] _ListofFormula = DefNet._ListofFormula;
        public static string[] _ListofFormulaQ = DefNet._ListofFormulaQ;

        public csiCalcoloReteCanali(csiComponent component) : base(component, 0) { }

        public csiCalcoloReteCanali(csiComponent component, int index) : base(component, index) { }

        public override string objectName() { return "CalcoloReteCanali"; }

        public override int csiType() { return 3133; }

        public override bool isSingle() { return true; }

        public override void setDefault()
        {
            base.setDefault();
            Cotecchia = 0.27;
        }

        /// <summary>The method the network is sized by; the rational method when none is set.</summary>
        [Description("Metodo di calcolo")]
        [Category("D) Calcolo")]
        public string Metodo
        {
            get { return getCheckString("Metodo", "Razionale"); }
            set { setVar("Metodo", value); }
        }

        [Description("Formula per il calcolo delle portate con il metodo razionale")]
        [Category("D) Calcolo")]
        public string FormulaQ
        {
            get { return getCheckString("FormulaQ", _ListofFormulaQ[0]); }
            set { setVar("FormulaQ", value); }
        }

        [Description("Formula di resistenza per la verifica dei canali")]
        [Category("D) Calcolo")]
        public string Formula
        {
            get { return getCheckString("Formula", _ListofFormula[0]); }
            set { setVar("Formula", value); }
        }

        [Description("Coefficiente di Cotecchia per il metodo di Iannelli")]
        [Category("D) Calcolo")]
        [Range("[0.27;0.33]")]
        public double Cotecchia
        {
            get { return getVarD("Cotecchia"); }
            set { setVarRange("Cotecchia", value); }
        }

        /// <summary>The engine's precision; 0.001 when none is set.</summary>
        [Range("[0.0001;1[")]
        [Description("Precisione di calcolo")]
        [Category("D) Calcolo")]
        public double Precisione
        {
            get { double p = getVarD("Precisione"); return p == 0 ? 0.001 : p; }
            set { setVarRange("Precisione", value); }
        }

        /// <summary>Highest velocity allowed in a channel (m/s); 0 turns the check off.</summary>
        [Range("[0;10]")]
        [DisplayName("V<=Vmax")]
        [Description("Velocità massima ammissibile nel canale\r\n0=verifica disabilitata")]
        [Category("V) Verifiche")]
        public double Vmax
        {
            get { return getVarD("Vmax"); }
            set { setVarRange("Vmax", value); }
        }

        /// <summary>Lowest freeboard allowed in a channel (m); 0 turns the check off.</summary>
        [DisplayName("Franco>=Fmin")]
        [Description("Franco minimo ammissibile nel canale\r\n0=verifica disabilitata")]
        [Category("V) Verifiche")]
        public double Fmin
        {
            get { return getVarD("Fmin"); }
            set { setVar("Fmin", value); }
        }

        [DisplayName("Stato della verifica")]
        [Category("D) Calcolo")]
        public string verifica
        {
            get
            {
                string r = getVarS("verifica");
                return r.Equals("") || r.Equals("0") ? "non disponibile" : r;
            }
            set { setVar("verifica", value); }
        }

        /// <summary>"Calcola", sent to this object: the network's "Calcolo" opens it, and it runs the channel network calculation.</summary>
        public override Dictionary<string, csiActionCommand> getCommands()
        {
            Dictionary<string, csiActionCommand> acts = new Dictionary<string, csiActionCommand>();
            csiActionCommand c = new csiActionCommand(component, this);
            c.bSend2obj = true;
            c.cmd = (int)csiActionCommand.eCommand.active_document;
            c.ot_type = csiType();
            c.objID = ID;
            c.icon = 1055;
            c.title = "Calcola";
            c.bDataEditView = true;
            c.bCADView = true;
            acts.Add(c.title, c);
            return acts;
        }

        /// <summary>"Calcola" runs csiDefNet.calculate as a process.</summary>
        public override bool ExecuteAction(object sender, int action, int param1, int param2, string param3)
        {
            if (component.getCommandKey(getCommands(), action) == "Calcola")
            {
                csiActionCommand.CalculateProcess(component, this, "Calcola", (component as csiDefNet).calculate, (int)csiActionCommand.eCommand.recaptureDoc);
                return true;
            }
            return base.ExecuteAction(sender, action, param1, param2, param3);
        }

        /// <summary>Reads key=value lines (blank lines and lines starting with # skipped) into the settings of the same name.</summary>
        public override bool loadExternalData(string filename)
        {
            if (!System.IO.File.Exists(filename)) return false;
            foreach (string s in System.IO.File.ReadAllLines(filename))
            {
                if (s.Equals("") || s[0] == '#') continue;
                string[] v = s.Split(new[] { '=' }, StringSplitOptions.RemoveEmptyEntries);
                if (v.Length != 2) continue;
                if (v[0].Equals("Metodo")) Metodo = v[1];
                else if (v[0].Equals("FormulaQ")) FormulaQ = v[1];
                else if (v[0].Equals("Formula")) Formula = v[1];
                else if (v[0].Equals("Cotecchia")) Cotecchia = Convert.ToDouble(v[1]);
                else if (v[0].StartsWith("Precisione")) Precisione = Convert.ToDouble(v[1]);
            }
            return true;
        }
    }
}
