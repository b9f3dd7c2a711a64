// A sales invoice (type 306: number, date, client code, total) and its lines (type 308, linked by Fattura = the
// invoice number): quantity by unit price is the taxable amount, VAT at the rate written in the line's VAT code.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;

namespace selbeZa
{
    /// <summary>
    /// Lines find their invoice by matching their Fattura to this invoice's Numero, so changing
    /// Numero leaves existing lines out of recalc until their Fattura changes too.
    /// </summary>
    public class csiFatturaVendita : csiObject
    {
        public csiFatturaVendita(csiComponent component) : base(component, 0) { }
        public csiFatturaVendita(csiComponent component, int index) : base(component, index) { }

        public override string objectName() { return "FatturaVendita"; }
        public override string objectListName() { return "Fatture"; }
        public override int csiType() { return 306; }
        public override string getPropKeyName() { return "Numero"; }

        [Description("Numero della fattura"), Category("A) Generale")]
        public string Numero { get { return getVarS("Numero"); } set { setVar("Numero", value); } }
        [Description("Data della fattura"), Category("A) Generale")]
        public DateTime Data { get { return getVarDateTime("Data"); } set { setVar("Data", value); } }
        [Description("Codice del cliente"), Category("A) Generale")]
        public string Cliente { get { return getVarS("Cliente"); } set { setVar("Cliente", value); } }
        [Description("Totale del documento (imponibile + IVA)"), Category("B) Importi")]
        public double Totale { get { return getVarD("Totale"); } set { setVar("Totale", value); } }

        /// <summary>Recalculates every line of the invoice and the total.</summary>
        public override bool recalc(string name)
        {
            // Each line is recalculated before it is summed. For example, a line with Qta 2,
            // PrezzoU 10 and codIVA "22" gives Imponibile 20 and IVA 4.4, so the total is 24.4; an
            // invoice with no lines gets a total of 0.
            double tot = 0;
            foreach (csiObject o in component.getObjects(csiClasse.voceFatturaVendita, "Fattura", Numero))
            {
                csiVoceFatturaVendita v = o as csiVoceFatturaVendita;
                // Objects returned by the query that are not invoice lines are skipped.
                if (v == null) continue;
                v.recalc(name);
                tot += v.Imponibile + v.IVA;
            }
            // Totale is overwritten, not accumulated, so running recalc again gives the same
            // total.
            Totale = tot;
            return true;
        }

        /// <summary>The invoice's command "Fattura elettronica": the invoice written as FatturaPA by the program's bridge.</summary>
        public override Dictionary<string, csiActionCommand> getCommands()
        {
            Dictionary<string, csiActionCommand> commands = base.getCommands();
            csiActionCommand ac = new csiActionCommand(component, this);
            // The command number continues after the base commands, and ExecuteAction maps an
            // action number back to this title.
            ac.cmd = commands.Count + 1;
            ac.bSend2obj = true;
            ac.ot_type = csiType();
            ac.objID = ID;
            ac.title = "Fattura elettronica";
            ac.bDataEditView = true;
            ac.bDataListView = true;
            ac.bListAction = true;
            // The title is the dictionary key, so a base command already titled "Fattura
            // elettronica" would make Add throw.
            commands.Add(ac.title, ac);
            return commands;
        }

        public override bool ExecuteAction(object sender, int action, int param1, int param2, string param3)
        {
            // The command list is rebuilt to turn the action number into its title; any other
            // command goes to the base class.
            if (component.getCommandKey(getCommands(), action) != "Fattura elettronica")
                return base.ExecuteAction(sender, action, param1, param2, param3);
            // The invoice is identified to the export by its Numero, not by ID.
            csiActionCommand.exportFattura(component, sender, Numero);
            return true;
        }
    }

    public class csiVoceFatturaVendita : csiObject
    {
        public csiVoceFatturaVendita(csiComponent component) : base(component, 0) { }
        public csiVoceFatturaVendita(csiComponent component, int index) : base(component, index) { }

        public override string objectName() { return "VoceFatturaVendita"; }
        public override string objectListName() { return "Voci fattura"; }
        public override int csiType() { return csiClasse.voceFatturaVendita; }

        [Description("Numero della fattura"), Category("A) Generale")]
        public string Fattura { get { return getVarS("Fattura"); } set { setVar("Fattura", value); } }
        [Description("Descrizione"), Category("A) Generale")]
        public string Descrizione { get { return getVarS("Descrizione"); } set { setVar("Descrizione", value); } }
        [Description("Quantità"), Category("B) Importi")]
        public double Qta { get { return getVarD("Qta"); } set { setVar("Qta", value); } }
        [Description("Prezzo unitario"), Category("B) Importi")]
        public double PrezzoU { get { return getVarD("PrezzoU"); } set { setVar("PrezzoU", value); } }
        [Description("Codice IVA (es. \"22\")"), Category("B) Importi")]
        public string codIVA { get { return getVarS("codIVA"); } set { setVar("codIVA", value); } }
        [Description("Importo (quantità x prezzo unitario)"), Category("B) Importi")]
        public double Importo { get { return getVarD("Importo"); } set { setVar("Importo", value); } }
        [Description("Imponibile"), Category("B) Importi")]
        public double Imponibile { get { return getVarD("Imponibile"); } set { setVar("Imponibile", value); } }
        [Description("IVA"), Category("B) Importi")]
        public double IVA { get { return getVarD("IVA"); } set { setVar("IVA", value); } }

        /// <summary>The VAT rate in percent: the digits of the VAT code ("22" gives 22); none gives 0.</summary>
        public double Aliquota
        {
            get
            {
                string d = new string(codIVA.Where(char.IsDigit).ToArray());
                return d == "" ? 0 : Convert.ToDouble(d);
            }
        }

        /// <summary>
        /// The name argument is not used; every amount is recomputed from Qta, PrezzoU and codIVA.
        /// </summary>
        public override bool recalc(string name)
        {
            Importo = Qta * PrezzoU;
            // The taxable amount is the full line amount, with no discount step.
            Imponibile = Importo;
            // Math.Round with two digits rounds halves to even by default, so an exact 0.125
            // becomes 0.12.
            IVA = Math.Round(Imponibile * Aliquota / 100, 2);
            return true;
        }
    }
}
