/*
 * Models a single foundation pile with a name, plan position, diameter and length, and stores the
 * analysis results N, Tx and Ty. A new pile takes its defaults from the last pile of the same type
 * and is given the next free name. When it is created under the "pali" extension, it also takes
 * its diameter and length from the pile wall object. getCheck keeps names unique on insert and
 * non-empty, and getVolume treats the pile as a solid cylinder.
 */
using System;
using System.ComponentModel;

namespace selbeZa {
    public class csiPalo : csiElement {

        private const string catGenerale = "A) Generale";
        private const string catGeometria = "G) Geometria";
        private const string catRisultati = "R) Risultati";

        public csiPalo(csiComponent component) : base(component) { }
        public csiPalo(csiComponent component, int index) : base(component, index) {
            init();
        }
        public csiPalo(csiComponent component, int index, bool bInit) : base(component, index) {
            if(bInit) init();
        }

        public override void setDefault() {
            // Runs before copyFrom, so the copied values override the base defaults. The ID-based
            // name that copyFrom sets is then replaced by getNextName.
            base.setDefault();

            // Copia l'ultimo valore presente per
            copyFrom(component.getObject(csiType()));

            // Nome base
            Nome = component.getNextName(this.csiType(), "");

            // Carica le informazioni della parete di pali
            if(this.getExt().Equals("pali")) {
                // The object fetched with 654 and index 1 is cast to csiPalificata. If none is
                // returned, diameter and length keep the values copied above.
                csiPalificata parete = (csiPalificata)component.getObject(654, 1);
                if(parete != null) {
                    this.Diametro = parete.DiamPali;
                    this.Lunghezza = parete.Lunghezza;
                }
            }
        }

        public override void init() {
            base.init();
            csiEdificio.checkPiani(component);
        }

        public override void copyFrom(csiObject csiObj) {
            // The source must be a csiPalo, or the cast throws. Position is shifted by 1 on X
            // and Y, so copying a pile at (4, 2) places the new one at (5, 3).
            csiPalo obj = (csiPalo)csiObj;

            // Non vengono copiate le informazioni di geometria per
            Nome = ID.ToString(); // evitare doppioni
            X = obj.X + 1;
            Y = obj.Y + 1;

            // Copia il resto delle informazioni
            setRotZ(obj.getRotZ());
            this.Tipologia = obj.Tipologia;
        }

        public override string objectName() {
            return "Palo";
        }
        public override string objectListName() {
            return "Pali";
        }
        public override int csiType() {
            return 657;
        }
        public override int csiParent() {
            return 0113; // Fondazione
        }

        public override string getBlockRef(int drawnum) {
            return component.getBlocksPath() + "Palo.dwg";
        }
        public override int getIcon(int mode) {
            return 071; // Pali.bmp
        }
        public override string getTooltip(csiDrawMode mode) {
            return "Palo "+Nome;
        }
        /// <summary>
        /// Duplicate names are checked only on insert, by counting piles of this type with the same
        /// Nome. An empty name fails in every mode.
        /// </summary>
        public override csiCheck getCheck(csiObject.checkMode mode) {
            // Controlla il nome
            if(mode == checkMode.insert && component.getDataCount(this.csiType(),"Nome",Nome) > 0) return csiCheck.getFalse("Nome già utilizzato");
            else if(Nome.Equals("")) return csiCheck.getFalse("Nome non assegnato");

            return csiCheck.getTrue();
        }

        /// <summary>
        /// Volume is length times πD²/4, so a diameter of 0.6 and a length of 10 give about 2.83.
        /// </summary>
        public override double getVolume() {
            return Lunghezza * (Math.PI * Diametro * Diametro / 4);
        }
        public override double getLunghezza(int drawmode) {
            return Lunghezza;
        }

        public override csiActionCommand checkActionCommand(csiActionCommand ac) {

            // For command 1 in mode 0 the columns become name, position, diameter and length.
            // Every other command passes through unchanged.
            if(ac.cmd == 1) {
                if(ac.mode == 0) ac.columns = "Nome;X;Y;Diametro;Lunghezza";
            }

            return ac;
        }

        // === BASE ===
        [SdM(uSdM.m, uSdM.ft)]
        [DisplayName("Diametro"), Description("Diametro del palo"),Category("G) Geometria")]
        public double Diametro {
            get { return getVarD("Diametro"); }
            set { setVar("Diametro", value); }
        }
        [SdM(uSdM.m, uSdM.ft)]
        [DisplayName("Lunghezza"), Description("Diametro del palo"), Category("G) Geometria")]
        public double Lunghezza {
            get { return getVarD("Lunghezza"); }
            set { setVar("Lunghezza", value); }
        }

        // === EXPORT - R) Risultati ====
        [Description("Sforzo normale [kN]"), Category("R) Risultati")]
        public double N {
            get { return getVarD("N"); }
            set { setVar("N", value); }
        }
        [Description("Componente del taglio lungo X [kN]"), Category("R) Risultati")]
        public double Tx {
            get { return getVarD("Tx"); }
            set { setVar("Tx", value); }
        }
        [Description("Componente del taglio lungo Y [kN]"), Category("R) Risultati")]
        public double Ty {
            get { return getVarD("Ty"); }
            set { setVar("Ty", value); }
        }

        private class objStringConverter : StringConverter {
            public override bool GetStandardValuesSupported(ITypeDescriptorContext context) {
                return true;
            }
            public override bool GetStandardValuesExclusive(ITypeDescriptorContext context) {
                return true;
            }

            public override StandardValuesCollection GetStandardValues(ITypeDescriptorContext context) {
                return null;
            }
        }
    } // class
} // NameSpace
