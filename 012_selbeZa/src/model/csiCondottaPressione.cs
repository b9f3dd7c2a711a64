// A pressure pipe between an origin and an outlet.
using System.Collections.Generic;

namespace selbeZa
{
    public partial class csiCondottaPressione : csiEMTrasporto
    {
        public csiCondottaPressione(csiComponent component) : base(component, 0) { }

        public csiCondottaPressione(csiComponent component, int index) : base(component, index) { }

        public bool bImpianti;

        public string Piano
        {
            get { return getVarS("Piano"); }
            set { setVar("Piano", value); }
        }

        public string Tags
        {
            get { return getVarS("Tags"); }
            set { setVar("Tags", value); }
        }

        public string Origine
        {
            get { return getVarS("Origine"); }
            set { setVar("Origine", value); }
        }

        public string Recapito
        {
            get { return getVarS("Recapito"); }
            set { setVar("Recapito", value); }
        }

        public double Lunghezza
        {
            get { return getVarD("Lunghezza"); }
            set { setVar("Lunghezza", value); }
        }

        public double lunghezza_calc
        {
            get { return getVarD("lunghezza_calc"); }
            set { setVar("lunghezza_calc", value); }
        }

        public double diametro
        {
            get { return getVarD("diametro"); }
            set { setVar("diametro", value); }
        }

        public double Qo
        {
            get { return getVarD("Qo"); }
            set { setVar("Qo", value); }
        }

        public double V
        {
            get { return getVarD("V"); }
            set { setVar("V", value); }
        }

        public double DH
        {
            get { return getVarD("DH"); }
            set { setVar("DH", value); }
        }

        public double HIni
        {
            get { return getVarD("HIni"); }
            set { setVar("HIni", value); }
        }

        public double HEnd
        {
            get { return getVarD("HEnd"); }
            set { setVar("HEnd", value); }
        }

        public virtual int getTipoRecapito() { return 0; }
        public virtual string getNomeFormula() { return ""; }
        public virtual uSdM getModeUdm(string varname) { return default(uSdM); }
    }
}
