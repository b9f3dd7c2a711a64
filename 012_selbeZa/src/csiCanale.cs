// An open channel of a drainage network: its drained area and calculation data, the flow the network calculation gives it
// and the uniform-flow state (depth, velocity, freeboard) of that flow in its section.
using System;
using System.Collections.Generic;

namespace selbeZa
{
    public partial class csiCanale
    {
        public csiCanale(csiComponent component, int index) : base(component, index) { }

        public override string objectName() { return "Canale"; }

        /// <summary>Plan length of the outline (m).</summary>
        public double Lunghezza { get { return csiRappresentazioneMultiLinea.getLunghezza(this); } }

        /// <summary>
        /// Bed slope from the first to the last vertex in percent. A vertex's z is the depth of the channel top below the ground
        /// (the territory's, 0 without one), as the SWMM export reads it; the bed lies the section height further down.
        /// </summary>
        public double pendenza
        {
            get
            {
                point3D[] c = loadCoords(0);
                double l = Lunghezza;
                if (c == null || c.Length < 2 || l == 0) return 0;
                csiTerritorio t = component.getTerritorio() as csiTerritorio;
                double g1 = t == null ? 0 : t.getZ(c[0].x, c[0].y, uSdM.m, false), g2 = t == null ? 0 : t.getZ(c[c.Length - 1].x, c[c.Length - 1].y, uSdM.m, false);
                return ((g1 - c[0].z) - (g2 - c[c.Length - 1].z)) / l * 100;
            }
        }

        /// <summary>Drained area of the channel itself (ha).</summary>
        public double Ac { get { return getVarD("Ac"); } set { setVar("Ac", value); } }

        /// <summary>Runoff coefficient of the drained area.</summary>
        public double Phi { get { return getVarD("Phi"); } set { setVar("Phi", value); } }

        /// <summary>Small storages (m³/ha).</summary>
        public double Wp { get { return getVarD("Wp"); } set { setVar("Wp", value); } }

        /// <summary>Runoff time of the drained area (min).</summary>
        public double tr { get { return getVarD("tr"); } set { setVar("tr", value); } }

        /// <summary>Length (m) and slope (%) the calculation uses.</summary>
        public double lunghezza_calc { get { return getVarD("lunghezza_calc"); } set { setVar("lunghezza_calc", value); } }
        public double pendenza_calc { get { return getVarD("pendenza_calc"); } set { setVar("pendenza_calc", value); } }

        public string Origine { get { return getVarS("Origine"); } set { setVar("Origine", value); } }

        /// <summary>The river a HEC-RAS reach of this channel belongs to.</summary>
        public string Categoria { get { return getVarS("Categoria"); } set { setVar("Categoria", value); } }

        /// <summary>The calculated flow (m³/s) and the drained area summed from upstream (ha).</summary>
        public double Qo { get { return getVarD("Qo"); } set { setVar("Qo", value); } }
        public double SumAc { get { return getVarD("SumAc"); } }

        /// <summary>Uniform flow (m³/s) of the full section at the calculation slope.</summary>
        public double Qmax
        {
            get
            {
                sezIdr s = getSezIdr();
                return s == null ? 0 : s.getQuMax(pendenza_calc / 100);
            }
        }

        /// <summary>1-based vertex; null outside the outline.</summary>
        public point3D getVertex(int n) { return csiRappresentazioneMultiLinea.getVertex(this, n); }

        /// <summary>
        /// The cut line across segment i (1-based) at the fraction t of its length: m points evenly spaced from l metres on the
        /// left to l metres on the right of the flow direction. Null outside the outline.
        /// </summary>
        public point3D[] getSection(int i, double t, double l, int m)
        {
            point3D[] c = loadCoords(0);
            if (c == null || i < 1 || i >= c.Length || m < 2) return null;
            point3D a = c[i - 1], b = c[i];
            double dx = b.x - a.x, dy = b.y - a.y, d = Math.Sqrt(dx * dx + dy * dy);
            if (d == 0) return null;
            double nx = -dy / d, ny = dx / d, x = a.x + dx * t, y = a.y + dy * t, z = a.z + (b.z - a.z) * t;
            point3D[] p = new point3D[m];
            for (int k = 0; k < m; k++)
            {
                double s = l - 2 * l * k / (m - 1);
                p[k] = new point3D(x + nx * s, y + ny * s, z);
            }
            return p;
        }

        /// <summary>
        /// The channel's section for the hydraulics, shaped by its typology as csiDefNet.calculate builds it, with the resistance
        /// formula of the network's calculation settings; null when the shape is not a channel one or the coefficient is 0.
        /// </summary>
        public sezIdr getSezIdr()
        {
            csiTipologia t = getTipologia();
            csiForma2D g = t == null ? null : t.Forma2D;
            if (g == null) return null;
            csiCalcoloReteCanali calc = component.getObject(3133, 1) as csiCalcoloReteCanali;
            int f = calc == null ? 0 : Math.Max(0, Array.IndexOf(DefNet._ListofFormula, calc.Formula));
            sezIdr.TipoFormulaPL[] formule = { sezIdr.TipoFormulaPL.GS, sezIdr.TipoFormulaPL.MS, sezIdr.TipoFormulaPL.CB, sezIdr.TipoFormulaPL.CK };
            string[] labels = { "Kgs", "Kms", "Kcb", "Kck" };
            double k = t.getParameter(labels[f]);
            if (k == 0) return null;
            double B = g.getLunghezza(uSdM_L.m), H = g.getAltezza(uSdM_L.m);
            if (g.Tipo.Equals("Scatolare")) return new sezScat(t.Nome, 0, B, H, 0, 0, formule[f], k, k);
            if (g.Tipo.Equals("Trapezia")) return new sezTrap(t.Nome, B, H, Math.Tan(g.getInclinazione() * Math.PI / 180d), formule[f], k);
            if (g.Tipo.StartsWith("Rettangolare")) return new sezRett(t.Nome, B, H, 0, formule[f], k);
            if (g.Tipo.StartsWith("Poligonale") && g.Punti != null) return new sezGen(t.Nome, g.Punti, formule[f], k);
            return null;
        }

        /// <summary>Stores the uniform-flow depth h, velocity V, freeboard Franco (section height less h) and fill (%) of Qo.</summary>
        public void veridr()
        {
            sezIdr s = getSezIdr();
            if (s == null || pendenza_calc <= 0) return;
            double h = s.getHu(Qo, pendenza_calc / 100), A = s.getA(h), H = s.getHTot();
            setVar("h", h);
            setVar("V", A > 0 ? Qo / A : 0);
            setVar("Franco", H - h);
            setVar("Riempimento", H > 0 ? h / H * 100 : 0);
        }

        /// <summary>The flow state of Qo; the check fails when Qo exceeds what the full section carries.</summary>
        public override csiVerificaIdraulica getVerificaIdraulica(int mode)
        {
            if (getSezIdr() == null) return null;
            veridr();
            csiVerificaIdraulica v = new csiVerificaIdraulica();
            v.V = getVarD("V");
            v.status = "Verifica soddisfatta";
            double qmax = Qmax;
            if (Qo > qmax)
            {
                v.bResult = false;
                v.status = "Q>Qmax(" + Qo.ToString("0.###") + ">" + qmax.ToString("0.###") + ")";
            }
            return v;
        }

        public override csiVerifica getVerifica(int mode) { return getVerificaIdraulica(mode); }
    }
}
