// A pressure pipe between an origin and an outlet.
using System.Collections.Generic;
using System;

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

        // The hydraulic check of a pressure pipe, which is the check the pipe reports.
        public virtual csiVerificaIdraulica getVerificaIdraulica(int mode) { return null; }

        public override csiVerifica getVerifica(int mode) { return getVerificaIdraulica(mode); }

        // A pressure pipe's hydraulic data for the solver (bore in mm, roughness of the network's formula) and its length in plan or 3D.
        /// <summary>The bore in mm; the nominal diameter when none is given.</summary>
        public double diametroInterno
        {
            get { double d = getVarD("diametroInterno"); return d > 0 ? d : diametro; }
            set { setVar("diametroInterno", value); }
        }

        /// <summary>The roughness, in the measure of the network's resistance formula.</summary>
        public double K
        {
            get { return getVarD("K"); }
            set { setVar("K", value); }
        }

        /// <summary>Stores the pipe's line; drawn in the world, its plan length becomes the pipe's Lunghezza.</summary>
        public override void saveCoords(int drawmode, point3D[] coords)
        {
            base.saveCoords(drawmode, coords);
            if (drawmode == csiDrawMode.WorldCAD && coords != null) Lunghezza = geometry.calcLenPolilinea(coords);
        }

        /// <summary>The length of the pipe's line (coords, else the stored geometry), in plan or in 3D.</summary>
        public virtual double getLunghezza(bool b3D)
        {
            point3D[] p = coords ?? loadCoords(0);
            double l = 0;
            if (p == null) return l;
            for (int i = 1; i < p.Length; i++)
                l += geometry.getDist(p[i - 1], p[i], b3D);
            return l;
        }
    }
}
