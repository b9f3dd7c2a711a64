// A well of the irrigation network: an intake at fixed head ("presa irrigua") or a node drawing a flow.
using System.ComponentModel;

namespace selbeZa
{
    public class csiPozzettoIrriguo : csiElement
    {
        public csiPozzettoIrriguo(csiComponent component) : base(component, 0) { }

        public csiPozzettoIrriguo(csiComponent component, int index) : base(component, index) { }

        public override string objectName() { return "PozzettoIrriguo"; }

        public override int csiType() { return csiType_Irrigo.csiPozzettoIrriguo; }

        [Description("Funzione del pozzetto (presa irrigua o nodo)"), Category("A) Generali")]
        public string Funzione
        {
            // Free text naming the role of the well; the description lists intake or node.
            get { return getVarS("Funzione"); }
            set { setVar("Funzione", value); }
        }

        /// <summary>
        /// Stored under "H". The attribute pairs metre and foot units for it.
        /// </summary>
        [SdMAttribute(uSdM.m, uSdM.ft)]
        [DisplayName("Carico piezometrico"), Description("Quota piezometrica del pozzetto"), Category("B) Idraulica")]
        public double H
        {
            get { return getVarD("H"); }
            set { setVar("H", value); }
        }

        /// <summary>
        /// Stored under "Q", with litres per second on both sides of the unit attribute.
        /// </summary>
        [SdMAttribute(uSdM.litri_sec, uSdM.litri_sec)]
        [DisplayName("Portata"), Description("Portata erogata dal pozzetto"), Category("B) Idraulica")]
        public double Q
        {
            get { return getVarD("Q"); }
            set { setVar("Q", value); }
        }
    }
}
