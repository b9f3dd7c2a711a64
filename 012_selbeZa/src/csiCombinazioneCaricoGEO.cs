// A geotechnical load combination: partial factors on permanent actions and the resistance factors of the block checks.
using System.ComponentModel;

namespace selbeZa
{
    /// <summary>
    /// Keeps a geotechnical combination's name, its two partial factors on permanent actions and
    /// its three resistance factors for the block's sliding, overturning and bearing, all as object
    /// variables. setDefault fills in starting values, and getParameters passes the five factors on
    /// as a parameter list named after the combination.
    /// </summary>
    public class csiCombinazioneCaricoGEO : csiObject
    {
        public csiCombinazioneCaricoGEO(csiComponent component) : base(component, 0) { }

        public csiCombinazioneCaricoGEO(csiComponent component, int index) : base(component, index) { }

        public override string objectName() { return "CombinazioneCaricoGEO"; }

        public override int csiType() { return (int)csiOType.oCombinazioneCaricoGEO; }

        public override void setDefault()
        {
            base.setDefault();
            // New combinations are named by getNextName with the prefix "GEO". base.setDefault
            // runs first, so these values replace anything the base set.
            this.Nome = component.getNextName(csiType(), "GEO");
            this.G1_fav = 1.0;
            this.G1_sfav = 1.3;
            this.TauBlk = 1.1;
            this.RibBlk = 1.15;
            this.QlimBlk = 1.4;
        }

        public override csiParameter.ParametersList getParameters()
        {
            // The list takes the current Nome as its name. Its keys are the property names
            // exactly, from "G1_fav" to "QlimBlk", not the Greek display names.
            csiParameter.ParametersList parameters = new csiParameter.ParametersList(this.Nome);
            parameters.set("G1_fav", G1_fav);
            parameters.set("G1_sfav", G1_sfav);
            parameters.set("TauBlk", TauBlk);
            parameters.set("RibBlk", RibBlk);
            parameters.set("QlimBlk", QlimBlk);
            return parameters;
        }

        [Description("Nome della combinazione"), Category("A) Generali")]
        public string Nome
        {
            get { return getVarS("Nome"); }
            set { setVar("Nome", value); }
        }

        [DisplayName("γG1 favorevole"), Description("Coefficiente parziale dei carichi permanenti favorevoli"), Category("B) Azioni")]
        public double G1_fav
        {
            get { return getVarD("G1_fav"); }
            set { setVar("G1_fav", value); }
        }

        [DisplayName("γG1 sfavorevole"), Description("Coefficiente parziale dei carichi permanenti sfavorevoli"), Category("B) Azioni")]
        public double G1_sfav
        {
            get { return getVarD("G1_sfav"); }
            set { setVar("G1_sfav", value); }
        }

        /// <summary>
        /// TauBlk, RibBlk and QlimBlk hold the block's resistance factors, defaulting to 1.1, 1.15
        /// and 1.4 in setDefault.
        /// </summary>
        [DisplayName("γR scorrimento"), Description("Coefficiente parziale della resistenza allo scorrimento del blocco"), Category("C) Resistenze")]
        public double TauBlk
        {
            get { return getVarD("TauBlk"); }
            set { setVar("TauBlk", value); }
        }

        [DisplayName("γR ribaltamento"), Description("Coefficiente parziale della resistenza al ribaltamento del blocco"), Category("C) Resistenze")]
        public double RibBlk
        {
            get { return getVarD("RibBlk"); }
            set { setVar("RibBlk", value); }
        }

        [DisplayName("γR carico limite"), Description("Coefficiente parziale della capacità portante sotto il blocco"), Category("C) Resistenze")]
        public double QlimBlk
        {
            get { return getVarD("QlimBlk"); }
            set { setVar("QlimBlk", value); }
        }
    }
}
