// A pressure pipe's hydraulic data for the solver (bore in mm, roughness of the network's formula) and its length in plan or 3D.
using System;

namespace selbeZa
{
    public partial class csiCondottaPressione
    {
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
