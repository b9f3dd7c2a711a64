/*
 * Builds printable rows for one item of a bill of quantities and adds each row to the component as
 * it is made. add returns the rows in order: a header row from the item, one row per measurement,
 * then a "Sommano" total row. addRiporto adds a single "A riportare" row with a running amount.
 * Numbers are stored as strings made with the Italian culture, so decimals use a comma. format
 * blanks the numeric fields that print as zero. Every field is read and written through getVarS
 * and setVar under its property name.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using DocumentFormat.OpenXml.Packaging;
using DocumentFormat.OpenXml;

namespace selbeZa
{
    public class csiPrintRigoComputo : csiObject
    {
        public csiPrintRigoComputo(csiComponent component) : base(component, 0)
        {
        }
        public csiPrintRigoComputo(csiComponent component, int index) : base(component, index)
        {
        }
        public csiPrintRigoComputo(csiComponent component, int index, bool bInit) : base(component, index)
        {
        }
        public override String objectName()
        {
            return "PrintRigoComputo";
        }
        public override String objectListName()
        {
            return "Righi Computo";
        }
        public override int csiType()
        {
            // The object type code is 292 and the icon code is 264; the check always passes.
            return 292;
        }
        public override csiCheck getCheck(csiObject.checkMode mode)
        {
            return csiCheck.getTrue();
        }
        public override int getIcon(int mode)
        {
            return 264;
        }
        public static csiObject[] add( csiComponent component,csiVoceComputo voce,int num,int progRighi,double progImporto)
        {
            List<csiObject> list = new List<csiObject>();
            csiPrintRigoComputo pRigo = null;
            // A null result is treated as no measurements, and only the header and total rows are
            // made.
            csiObject[] misure = voce.getMisurazioni();

            // The header row carries number, item code, description and unit, and leaves the
            // measurement columns at their defaults.
            pRigo = new csiPrintRigoComputo(component);
            pRigo.createDataRow();
            pRigo.setDefault();
            pRigo.Num = num.ToString();
            pRigo.Articolo = voce.Articolo;
            pRigo.Descrizione = voce.Descrizione;
            pRigo.UnMisura = voce.UnMisura;
            component.addNewObject(pRigo);
            list.Add(pRigo);
            int size = 0;
            if (misure != null) size = misure.Length;
            if (size != 0)
            {
                for (int i = 1; i <= misure.Length; i++)
                {
                    // The as cast gives null for an element that is not a csiRigoComputo, and the
                    // next access then throws NullReferenceException.
                    csiRigoComputo rigo = misure[i - 1] as csiRigoComputo;
                    pRigo = new csiPrintRigoComputo(component);
                    pRigo.createDataRow();
                    pRigo.setDefault();
                    pRigo.Descrizione = rigo.Descrizione;
                    pRigo.UnMisura = "";
                    pRigo.NPS = rigo.NPS.ToString();
                    // "#.###" prints up to three decimals with the culture's comma and no
                    // grouping, and prints zero as "". For example, 1234.5678 gives "1234,568" and
                    // 2.5 gives "2,5".
                    pRigo.Lung = string.Format(System.Globalization.CultureInfo.GetCultureInfo("it"), "{0:#.###}", rigo.Lung);
                    pRigo.Larg = string.Format(System.Globalization.CultureInfo.GetCultureInfo("it"), "{0:#.###}", rigo.Larg);
                    pRigo.Alt = string.Format(System.Globalization.CultureInfo.GetCultureInfo("it"), "{0:#.###}", rigo.Alt);
                    // The quantity rounds to two decimals; for example, 3.456 gives "3,46".
                    pRigo.Qta = string.Format(System.Globalization.CultureInfo.GetCultureInfo("it"), "{0:#.##}", rigo.getQta());
                    // Blanks zero strings that survive formatting, such as the NPS string from
                    // ToString, so "0" does not print in a measurement row.
                    pRigo.format();
                    component.addNewObject(pRigo);
                    list.Add(pRigo);
                }
            }
            // The total row takes quantity, price and amount from the item itself, not from the
            // sums of the rows above, and clears the measurement columns.
            pRigo = new csiPrintRigoComputo(component);
            pRigo.createDataRow();
            pRigo.setDefault();
            pRigo.Descrizione = "Sommano";
            pRigo.UnMisura = voce.UnMisura;
            pRigo.NPS = "";
            pRigo.Lung = "";
            pRigo.Larg = "";
            pRigo.Alt = "";
            pRigo.Qta = string.Format(System.Globalization.CultureInfo.GetCultureInfo("it"), "{0:#.##}", voce.calcQta());
            pRigo.Prezzo = string.Format(System.Globalization.CultureInfo.GetCultureInfo("it"), "{0:#.##}", voce.Prezzo);
            pRigo.Importo = string.Format(System.Globalization.CultureInfo.GetCultureInfo("it"), "{0:#.##}", voce.Importo);
            component.addNewObject(pRigo);
            list.Add(pRigo);
            return list.ToArray();
        }
        public static csiObject addRiporto(csiComponent component,double progImporto)
        {
            csiPrintRigoComputo pRigo = new csiPrintRigoComputo(component);
            pRigo.createDataRow();
            pRigo.setDefault();
            pRigo.Descrizione = "A riportare";
            pRigo.UnMisura = "";
            pRigo.NPS = "";
            pRigo.Lung = "";
            pRigo.Larg = "";
            pRigo.Alt = "";
            pRigo.Qta = "";
            pRigo.Prezzo = "";
            // Only the amount is filled. For example, 1500.256 prints as "1500,26" and 0 prints as
            // "".
            pRigo.Importo = string.Format(System.Globalization.CultureInfo.GetCultureInfo("it"), "{0:#.##}", progImporto);
            component.addNewObject(pRigo);
            return pRigo;
        }
        public void format()
        {
            // Only the exact strings "0", "0,00" and "0,000" are treated as zero. Something like
            // "0,0" or "0.00" is kept as it is.
            if (NPS == "0" || NPS == "0,00" || NPS == "0,000") NPS = "";
            if (Lung == "0" || Lung == "0,00" || Lung == "0,000") Lung = "";
            if (Larg == "0" || Larg == "0,00" || Larg == "0,000") Larg = "";
            if (Alt == "0" || Alt == "0,00" || Alt == "0,000") Alt = "";
            if (Qta == "0" || Qta == "0,00" || Qta == "0,000") Qta = "";
        }

        [DisplayName("Num."),
        Description("Numero d'ordine"),
        Category("A) Generale")]
        public string Num
        {
            get { return getVarS("Num"); }
            set { setVar("Num", value); }
        }

        [Description("Articolo elenco prezzi"),
        Category("A) Generale")]
        public string Articolo
        {
            get { return getVarS("Articolo"); }
            set { setVar("Articolo", value); }
        }

        [Description("Descrizione"),
        Category("A) Generale")]
        public string Descrizione
        {
            get { return getVarS("Descrizione"); }
            set { setVar("Descrizione", value); }
        }

        [Description("Unità di misura"),
        Category("A) Generale")]
        public string UnMisura
        {
            get { return getVarS("UnMisura"); }
            set { setVar("UnMisura", value); }
        }

        [Description("Numero di parti simili"),
        Category("A) Generale")]
        public string NPS
        {
            get { return getVarS("NPS"); }
            set { setVar("NPS", value); }
        }

        [Description("Lunghezza"),
        Category("A) Generale")]
        public string Lung
        {
            get { return getVarS("Lung"); }
            set { setVar("Lung", value); }
        }

        [Description("Lunghezza"),
        Category("A) Generale")]
        public string Larg
        {
            get { return getVarS("Larg"); }
            set { setVar("Larg", value); }
        }

        [Description("Altezza/Peso"),
        Category("A) Generale")]
        public string Alt
        {
            get { return getVarS("Alt"); }
            set { setVar("Alt", value); }
        }

        [DisplayName("Quantità"),Description("Quantità")]
        public string Qta
        {
            get { return getVarS("Qta"); }
            set { setVar("Qta", value); }
        }

        [Description("Prezzo"),
        Category("A) Generale")]
        public string Prezzo
        {
            get { return getVarS("Prezzo"); }
            set { setVar("Prezzo", value); }
        }

        [Description("Importo"),
        Category("A) Generale")]
        public string Importo
        {
            get { return getVarS("Importo"); }
            set { setVar("Importo", value); }
        }
    }
}
